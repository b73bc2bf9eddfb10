/*
 * List row for one guild's PK ranking. A tap reports m_index to OnClickItem, and SetItemValue
 * shows rank, name and score from m_GuildPKInfo. It skips drawing when that is null.
 */
using UnityEngine;
using Lite.Guild;
using Lite.Manager;

public class UIGuildInfoItem : MonoBehaviour
{

    public UISprite spr_Bk;
    public int m_index;
    public delegate void IntDelegate(int i);
    public IntDelegate OnClickItem;
    public UIEventListener my;

    public GuildPKInfo m_GuildPKInfo;
    public UILabel lb_Rank;
    public UILabel lb_GuildName;
    public UILabel lb_GuildPoint;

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

    public void SetItemValue()
    {
        if (m_GuildPKInfo == null)
            return;

        lb_Rank.text = m_GuildPKInfo.m_nGuildRank.ToString();
        lb_GuildName.text = m_GuildPKInfo.m_GuildName;
        lb_GuildPoint.text = m_GuildPKInfo.m_nGuildScore.ToString();
    }
	
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Dropping the delegate stops the row from holding the listener after it is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (OnClickItem != null)
        {
            OnClickItem = null;
        }
    }

}
