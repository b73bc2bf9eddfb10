/*
 * Fills a read-only tooltip for one rune slot of a PSkill. Every field except the skill name is
 * read through the slot index, and the unlock level is coloured against the hero's level before
 * the table is repositioned.
 */
using UnityEngine;

/// <summary>
/// 显示技能的窗口【只显示】
/// </summary>
public class UIToolTipSkill : MonoBehaviour
{
    /// <summary>
    /// 技能的图标
    /// </summary>
    public UISprite Icon;
    /// <summary>
    /// 技能的名称
    /// </summary>
    public UILocalize loc_Name;
    /// <summary>
    /// 符文名称
    /// </summary>
    public UILocalize loc_Fuwen;

    /// <summary>
    /// 技能消耗的MP
    /// </summary>
    public UILabel lb_cost;
    /// <summary>
    /// 技能的冷否时间
    /// </summary>
    public UILabel lb_Cool;
    /// <summary>
    /// 技能属性
    /// </summary>
    public UILocalize loc_Type;

    /// <summary>
    /// 技能的描述
    /// </summary>
    public UILocalize loc_Des;
    /// <summary>
    /// 技能等级需求
    /// </summary>
    public UILocalize loc_LvNeed;

    public UITableCol t_table;
    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        Icon.atlas = atlas;
        Icon.spriteName = szName;
    }

    public void ShowSkill(PSkill skill,int slot)
    {
        //icon
        string szIcon = skill.GetSealIcon(slot);
        // The icon is requested only when the slot's sprite differs from the one shown;
        // OnIconLoaded applies it.
        if (Icon.spriteName != szIcon)
        {
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(szIcon, OnIconLoaded);
        }
        loc_Name.Key = skill.GetSkillName();
        loc_Fuwen.Key = skill.GetSealName(slot);

        lb_cost.text = skill.GetSealCostMP(slot).ToString() + " MP";
        // The cooldown value is divided by 1000 before the " S" suffix is added, so 3000 shows as
        // "3 S".
        lb_Cool.text = (skill.GetSealCoolDown(slot) /1000).ToString() + " S";
        loc_Des.Key = skill.GetSealDesc(slot);
        loc_LvNeed.RepacleText = new string[] { skill.GetSealActiveLevel(slot).ToString() };
        loc_LvNeed.Key = "UnLockLv";
        loc_Type.Key = skill.GetSkillAttribute(slot);
        UILabel lb = loc_LvNeed.gameObject.GetComponent<UILabel>();
        // The unlock text is red while the hero's level is below the slot's active level.
        if (Hero.MyHero.Level >= skill.GetSealActiveLevel(slot))
        {
            lb.color = NGUIMath.HexToColor(0xE0AB2Aff);
        }
        else
        {
            lb.color = Color.red;
        }
        t_table.Reposition();
    }
}
