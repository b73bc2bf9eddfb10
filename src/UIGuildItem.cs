/*
 * List row for one guild in the guild list. A tap reports m_index to OnClickItem. RefreshUnionItem
 * writes ID, level, name, member count and chairman from info.
 */
using UnityEngine;
using Lite.Manager;


//@brief 公会列表中list中的子项
//只负责显示，点击/放大等操作都直接使用封装在内部的按钮进行控制
public class UIGuildItem : MonoBehaviour
{

    public GuildInfo info;

    public UILabel lab_UnionID;

    public UILabel lab_UnionName;

    public UILabel lab_UnionLevel;

    public UILabel lab_UnionNum;

    public UILabel lab_ChairmanName;



    public UISprite spr_Bk;

    public int m_index;

    public delegate void IntDelegate(int i);

    public IntDelegate OnClickItem;

    public UIEventListener my;

    // Use this for initialization
    void Start()
    {
        my.onClick += delegate(GameObject go)
        {
            if (OnClickItem != null)
            {
                OnClickItem(m_index);
            }
        };
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void RefreshUnionItem()
    {
        // The background sprite is hidden on every refresh, even when info is null and the labels
        // keep old text.
        spr_Bk.enabled = false;
        if (info != null)
        {
            this.lab_UnionID.text = info.m_guildID.ToString();
            this.lab_UnionLevel.text = GuildManager.Instance.GetGuildLevel(info.m_guildID).ToString();
            this.lab_UnionName.text = info.m_guildName;
            // Renders as members over capacity, for example "8/20". The capacity is looked up in
            // GuildConfig.dic by the level GuildManager reports for this guild ID, so a missing
            // level throws.
            this.lab_UnionNum.text = info.m_addPeople.ToString() + "/" + GuildConfig.dic[GuildManager.Instance.GetGuildLevel(info.m_guildID)].Guildpeople.ToString();
            this.lab_ChairmanName.text = info.m_guildChairman;
        }
    }
}
