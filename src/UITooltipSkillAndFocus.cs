/*
 * Shows a skill tooltip for one seal slot of a PSkill: icon, skill and seal names, mana cost,
 * cooldown, attribute type, description and unlock level. When the skill has focus data it also
 * fills three numbered focus lines, and it colours the unlock level by the hero's level.
 */
using UnityEngine;

public class UITooltipSkillAndFocus : MonoBehaviour
{
    public UISprite Icon;
    public UILocalize loc_Name;
    public UILocalize loc_Fuwen;

    public UILabel lb_cost;
    public UILabel lb_Cool;
    public UILocalize loc_Type;
    public UILocalize loc_Des;

    public UILocalize loc_LvNeed;

    public UITableCol t_table;

    public UILabel lb_focus1_description;
    public UILabel lb_focus2_description;
    public UILabel lb_focus3_description;

    /// <summary>
    /// slot selects which seal's name, cost, cooldown, attribute and unlock level are shown.
    /// </summary>
    public void ShowSkillAndFocus(PSkill skill, int slot = 0)
    {
        string icon = skill.GetSkillIcon(false);
        if (Icon.spriteName != icon)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(icon, OnIconLoaded);
        }
        loc_Name.Key = skill.GetSkillName();
        loc_Fuwen.Key = skill.GetSealName(slot);
        lb_cost.text = skill.GetSealCostMP(slot).ToString();
        // The cooldown is divided by 1000 before display; if the value is an integer this
        // truncates, for example 2500 gives "2".
        lb_Cool.text = (skill.GetSealCoolDown(slot) / 1000).ToString();
        loc_Type.Key = skill.GetSkillAttribute(slot);
        loc_Des.Key = skill.SkillDesc();

        loc_LvNeed.RepacleText = new string[]{
                skill.GetSealActiveLevel(slot).ToString()
        };
        loc_LvNeed.Key = "UnLockLv";

        // Each focus line is "number:text", pairing shown numbers 1 to 3 with FocusDesc indices 0
        // to 2; without focus the lines are emptied so a previous skill's text does not remain.
        if (skill.m_bHaveFocus)
        {
            lb_focus1_description.text = string.Format("{0}:{1}", 1, skill.FocusDesc(0));
            lb_focus2_description.text = string.Format("{0}:{1}", 2, skill.FocusDesc(1));
            lb_focus3_description.text = string.Format("{0}:{1}", 3, skill.FocusDesc(2));
        }
        else
        {
            lb_focus1_description.text = string.Empty;
            lb_focus2_description.text = string.Empty;
            lb_focus3_description.text = string.Empty;
        }

        // Grey once the hero's level reaches the seal's unlock level, red below it.
        UILabel lb = loc_LvNeed.gameObject.GetComponent<UILabel>();
        if (Hero.MyHero.Level >= skill.GetSealActiveLevel(slot))
        {

            lb.color = NGUIMath.HexToColor(0xe0e0e0ff);
        }
        else
        {
            lb.color = Color.red;
        }

        t_table.Reposition();
    }
    private void OnIconLoaded(UIAtlas atlas, string spritename)
    {
        Icon.atlas = atlas;
        Icon.spriteName = spritename;
    }
}
