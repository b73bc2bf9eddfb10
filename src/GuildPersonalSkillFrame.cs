/*
 * Lists guild skills for the current GuildSkillManager skill type and shows the matching
 * currencies. Init picks the skill dictionary for the type and reuses pooled item clones in
 * m_list, creating more only when the pool is short and hiding any surplus. ShowMoney chooses
 * which of the two currency slots appear and what they hold. OnAttrDataChanged is subscribed in
 * Start and removed in OnDestroy, and it keeps the gold figure current.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildPersonalSkillFrame : IFrame
{
    public static GuildPersonalSkillFrame Instance;

    public GuildSkillItem m_skillItem;

    public GameObject money1;
    public GameObject money2;
    public UILabel lb_num1;
    public UILabel lb_num2;
    public UISprite sp_icon1;
    public UISprite sp_icon2;

    public UIPanel m_offset;

    /// <summary>
    /// Pool of item clones kept across Init calls; entries are reused in order and hidden, not
    /// destroyed, when there are fewer skills.
    /// </summary>
    List<GuildSkillItem> m_list = new List<GuildSkillItem>();

    void Awake()
    {
        Instance = this;
    }

    protected override void OnActive(bool active)
    {
        base.OnActive(active);
        if (active)
        {
            ShowMoney();
            Init();
        }
    }

    // Use this for initialization
    void Start()
    {
        money1.SetActive(false);
        money2.SetActive(false);

        Hero.onAttrDataChanged += OnAttrDataChanged;
        ShowMoney();
    }

    void OnDestroy()
    {
        Hero.onAttrDataChanged -= OnAttrDataChanged;
    }

    public void Init()
    {
        ShowMoney();
        // The scroll position and clip range are reset so each rebuild starts at the top of the
        // list.
        m_offset.transform.localPosition = Vector3.zero;
        m_offset.clipRange = new Vector4(152f, -142f, 655f, 415f);
        Dictionary<int, GuildPersonalSkill> dic = new Dictionary<int, GuildPersonalSkill>();
        switch (GuildSkillManager.MyGuildSkillManager.SkillType)
        {
            case GuildSkillType.oneSkill:
                dic = Hero.MyHero.myRoleData.m_GuildTrainning;
                break;
            case GuildSkillType.allSkill:
                dic = Hero.MyHero.myRoleData.m_GuildOpenSkill;
                break;
        }
        GuildSkillItem item = null;
        int i = 0;
        // With a SkillType other than oneSkill or allSkill dic stays empty and no items are shown.
        foreach (GuildPersonalSkill data in dic.Values)
        {
            // Existing clones are reused first. New ones go 150 units below the template per
            // index, so with 5 pooled items and 7 skills the two new ones sit at offsets -750 and
            // -900.
            if (i < m_list.Count)
            {
                m_list[i].gameObject.SetActive(true);
                m_list[i].m_GuildPersonalSkill = data;
                m_list[i].RefreshItem();
            }
            else
            {
                item = UnityEngine.Object.Instantiate(m_skillItem) as GuildSkillItem;
                item.transform.parent = m_skillItem.transform.parent;
                item.transform.localScale = new Vector3(1f, 1f, 1f);
                item.transform.localPosition = new Vector3(m_skillItem.transform.localPosition.x, m_skillItem.transform.localPosition.y - i * 150, m_skillItem.transform.localPosition.z);
                item.m_GuildPersonalSkill = data;
                item.RefreshItem();
                m_list.Add(item);
            }
            i++;
        }
        // Clones past the current skill count are hidden: 3 skills with 5 pooled items hide items
        // 3 and 4.
        for (; i < m_list.Count; i++)
        {
            m_list[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only gold is refreshed here, and only for the skill type that shows gold, whichever attribute changed.
    /// </summary>
    public void OnAttrDataChanged(Hero.E_ATTR_DATA type)
    {
        if (GuildSkillManager.MyGuildSkillManager.SkillType != GuildSkillType.oneSkill)
        {
            return;
        }
        // Uses the same 10,000,000 threshold and K form as ShowMoney.
        if (Hero.MyHero.Gold > 10000000)
        {
            lb_num1.text = (Hero.MyHero.Gold / 1000) + "K";
        }
        else
        {
            lb_num1.text = Hero.MyHero.Gold.ToString();
        }
    }

    public void ShowMoney()
    {
        // Both slots are hidden first, so a type not handled below shows no currency.
        money1.SetActive(false);
        money2.SetActive(false);
        switch (GuildSkillManager.MyGuildSkillManager.SkillType)
        {
            // Personal training shows gold in slot 1 and your guild contribution in slot 2; the
            // other types use slot 1 only, for guild funds or for contribution.
            case GuildSkillType.oneSkill:
                money1.SetActive(true);
                money2.SetActive(true);
                sp_icon1.spriteName = "Gold";
                if (Hero.MyHero.Gold > 10000000)
                {
                    lb_num1.text = (Hero.MyHero.Gold / 1000) + "K";
                }
                else
                {
                    lb_num1.text = Hero.MyHero.Gold.ToString();
                }
                sp_icon2.spriteName = "GuildContribution";
                int ct = GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId);
                // Counts above 10,000,000 are shown in whole thousands, so 12,345,678 becomes
                // 12345K, while exactly 10,000,000 is shown in full.
                if (ct > 10000000)
                {
                    lb_num2.text = (ct / 1000) + "K";
                }
                else
                {
                    lb_num2.text = ct.ToString();
                }
                break;
            case GuildSkillType.allSkill:
                money1.SetActive(true);
                sp_icon1.spriteName = "GuildFunds";
                if (GuildManager.Instance.GuildInfo.m_guildGold > 10000000)
                {
                    lb_num1.text = (GuildManager.Instance.GuildInfo.m_guildGold / 1000) + "K";
                }
                else
                {
                    lb_num1.text = GuildManager.Instance.GuildInfo.m_guildGold.ToString();
                }
                break;
            case GuildSkillType.titleSkill:
                money1.SetActive(true);
                sp_icon1.spriteName = "GuildContribution";
                int cb = GuildManager.Instance.GetGuildContribution(Hero.MyHero.RoleId);
                if (cb > 10000000)
                {
                    lb_num1.text = (cb / 1000) + "K";
                }
                else
                {
                    lb_num1.text = cb.ToString();
                }
                break;
        }
    }
}
