/*
 * Draws one guild personal skill as a list row and passes taps on to GuildSkillFrame. RefreshItem
 * picks one of three looks. A locked skill, whose OpenLevel is above the current guild level, is
 * faded and shows its open-level text. A reachable but unopened skill has an orange name and
 * open-level text, with the level panel hidden. An opened skill shows its name with its level and
 * a "level / max" text. Taps on a locked row only show a floating tip; other taps hand the row's
 * background sprite and skill to the frame.
 */
using UnityEngine;

public class GuildSkillListboxItem : MonoBehaviour
{
    // 技能图标
    public UISprite sp_icon;

    // 技能名称
    public UILabel lb_name;

    // 技能最大等级和技能等级
    public UILabel lb_minandmaxlevel;

    // 技能等级UI
    public GameObject panel_level;

    public GuildPersonalSkill GuildSkill { set; get; }

    public UILabel lb_needopen;

    public UISprite sp_bg;

    public UIEventListener btn;

    void Start()
    {
        if (btn)
        {
            // btn is optional; without it the row opens only through the public OpenContent().
            btn.onClick += OpenContent;
        }
    }

    public void OpenContent()
    {
        OpenContent(gameObject);
    }

    private void OpenContent(GameObject go)
    {
        if (IsBiggerThanGuild)
        {
            // A locked skill shows this tip and ends the tap without refreshing the frame.
            UIFontEffectManager.AddFontEffect("GuildSkillOpenTip", null, true, 3, .2f, 0, 0.3f, 0, false, false,0,20,20);
            return;
        }
        GuildSkillFrame.Instance.HandleRefresh(sp_bg, GuildSkill);
    }

    // 加载icon
    void OnIconLoaded(UIAtlas atlas, string szName)
    {
        sp_icon.atlas = atlas;
        sp_icon.spriteName = szName;
    }

    public bool IsBiggerThanGuild
    {
        get 
        { 
            // Reads the level of the player's own guild on every call, so the result follows guild
            // level changes. Example: OpenLevel 3 with guild level 2 gives true; equal levels give
            // false. GuildSkill must be set first.
            return GuildSkill.OpenLevel> GuildManager.Instance.GetGuildLevel(GuildManager.Instance.GuildInfo.m_guildID);
        }
    }

    public void RefreshItem()
    {
        if (GuildSkill == null)
        {
            return;
        }

        // 设置图标
        string szTex = GuildSkill.IconName;
        // The name is set at once and the atlas is looked up, and OnIconLoaded later sets both.
        // Comparing first skips the lookup when the icon has not changed.
        if (szTex != sp_icon.spriteName)
        {
            sp_icon.spriteName = szTex;
            GameConfig.Instance.IconSet.FindAtlasBySpriteName(szTex, OnIconLoaded);
        }
        if (IsBiggerThanGuild)
        {
            panel_level.SetActive(false);
            lb_needopen.gameObject.SetActive(true);
            lb_needopen.text = string.Format(Localization.Localize("GuildSkillOpenLevelVal"),GuildSkill.OpenLevel) + Localization.Localize("GuildSkillOpenLevelTitle");
            lb_name.text = Localization.Localize(GuildSkill.Name);
            lb_name.color = UnityEngine.Color.white;
            Gray = true;
        }
        else
        {
            panel_level.SetActive(true);
            // The open-level label is turned on here and turned off again below for an opened
            // skill, so it stays visible only for an unopened one.
            lb_needopen.gameObject.SetActive(true);

            lb_name.color = new Color(1, 0.5f, 0);
            Gray = false;
            
            if (GuildSkill.m_bOpened)
            {
                lb_needopen.gameObject.SetActive(false);
                // 设置最大等级和技能等级
                lb_minandmaxlevel.text = GuildSkill.Level + " / "+GuildSkill.MaxLv;
                // 设置名字
                lb_name.text = Localization.Localize(GuildSkill.Name) + " LV." + GuildSkill.Level;
            }
            else
            {
                // An unopened skill hides the level panel that was just shown above.
                panel_level.SetActive(false);

                // 设置名字
                lb_name.text = Localization.Localize(GuildSkill.Name);
                lb_needopen.text = string.Format(Localization.Localize("GuildSkillOpenLevelVal"),GuildSkill.OpenLevel) + Localization.Localize("GuildSkillOpenLevelTitle");
            }
        }
    }
    

    public bool Gray
    {
        set
        {
            // Changes only the alpha of each active UIWidget under the row, labels included, and
            // keeps each widget's own RGB: true gives 0.15, false gives 1.
            UIWidget[] allSprites = GetComponentsInChildren<UIWidget>();
            foreach (UIWidget sp in allSprites)
            {
                Color color = sp.color;
                color.a = value ? 0.15f : 1f;
                sp.color = color;
            }
        }
    }
}
