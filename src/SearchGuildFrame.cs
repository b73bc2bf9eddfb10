/*
 * Search-and-join dialog for a single guild looked up by numeric ID. OnClickSearch parses the
 * typed ID, flags the manager as searching and requests the guild's info. Refresh then fills the
 * labels and remembers that guild, and OnClickJoin sends a join request for it. Reactivating the
 * frame blanks the labels and the input box, but the remembered guild stays set until Refresh
 * replaces it.
 */
using UnityEngine;
using Lite.Manager;

public class SearchGuildFrame : IFrame
{
    /// <summary>
    /// Set in Awake, so the manager can call Refresh on the frame once it exists.
    /// </summary>
    static public SearchGuildFrame Instance;

    public UIEventListener btn_Close;
    public UIEventListener btn_Join;
    public UIEventListener btn_Search;

    public UIInput in_UnionID;

    public UILabel lab_name;
    public UILabel lab_id;
    public UILabel lab_level;
    public UILabel lab_num;
    public UILabel lab_chairmanname;
    public UILabel lab_money;
    public UILabel lab_exp;

    public UILabel lab_Remake;

    public UILabel lab_Power;

    /// <summary>
    /// Holds the guild last passed to Refresh. OnClickJoin does nothing until this is set.
    /// </summary>
    private GuildInfo m_GuildInfo = null;


    public UISlider exp;

    void Awake()
    {
        Instance = this;
    }


    protected override void OnActive(bool active)
    {
        base.OnActive(active);

        lab_name.text = string.Empty;
        lab_id.text = string.Empty;
        lab_level.text = string.Empty;
        lab_num.text = string.Empty;
        lab_chairmanname.text = string.Empty;
        lab_money.text = string.Empty;
        lab_Remake.text = string.Empty;

        in_UnionID.text = string.Empty;

        lab_Power.text = string.Empty;
    }

    public void Refresh(GuildInfo guildinfo)
    {
        // A null argument leaves both the labels and the stored guild as they were.
        if (guildinfo != null)
        {
            m_GuildInfo = guildinfo;
            this.lab_name.text = guildinfo.m_guildName;
            this.lab_chairmanname.text = guildinfo.m_guildChairman;
            this.lab_exp.text = guildinfo.m_guildExp.ToString();
            this.lab_id.text = guildinfo.m_guildID.ToString();
            // The level comes from GuildManager by guild ID, not from the GuildInfo fields.
            this.lab_level.text = GuildManager.Instance.GetGuildLevel(guildinfo.m_guildID).ToString();
            this.lab_Remake.text = guildinfo.m_announcement;
            // Shows members over capacity, for example "12/30" when m_addPeople is 12 and
            // GuildConfig.dic gives 30 for the guild's level. A level missing from the dictionary
            // throws here.
            this.lab_num.text = guildinfo.m_addPeople.ToString() + "/" + GuildConfig.dic[GuildManager.Instance.GetGuildLevel(guildinfo.m_guildID)].Guildpeople.ToString();
        }

    }

    void Start()
    {
        btn_Close.onClick += delegate(GameObject go) { CommonUIManager.Instance.HideTop(); };
        btn_Search.onClick += OnClickSearch;
        btn_Join.onClick += OnClickJoin;
    }

    void Update()
    {
    }

    void OnClickSearch(GameObject go)
    {
        if (in_UnionID.text.Trim() != string.Empty)
        {
            try
            {
                // int.Parse throws on non-digits or on values beyond int range. The catch below
                // then shows "NotUnion". It also catches anything thrown by the two manager calls.
                int guildID = int.Parse(in_UnionID.text.Trim());

                // The flag is set before the request, so the manager sees it when the guild info
                // arrives.
                GuildManager.Instance.IsSearchGuild = true;
                GuildManager.Instance.GetGuildInfo(guildID);
                // The input is cleared only when the request was sent without an exception.
                in_UnionID.text = string.Empty;
            }
            catch (System.Exception)
            {
                UIFontEffectManager.AddFontEffect("NotUnion");
            }
        }
        else
        {
            // Whitespace-only input counts as empty.
            UIFontEffectManager.AddFontEffect("NotUnionID");
        }
    }
    void OnClickJoin(GameObject go)
    {
        if (m_GuildInfo != null)
        {
            GuildManager.Instance.JoinGuild(m_GuildInfo.m_guildID);
        }
    }
}
