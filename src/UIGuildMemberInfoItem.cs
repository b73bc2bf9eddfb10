/*
 * List row for one member's PK rank, name and score. A tap reports m_index to OnClickItem, and
 * RefreshItem draws from m_GuildPKMemberInfo. It returns early when that is null. OnDestroy clears
 * the delegate.
 */
using UnityEngine;
using Lite.Guild;

public class UIGuildMemberInfoItem : MonoBehaviour
{

    public UISprite spr_Bk;
    public int m_index;
    public delegate void IntDelegate(int i);
    public IntDelegate OnClickItem;
    public UIEventListener my;

    public GuildPKMemberInfo m_GuildPKMemberInfo;
    public UILabel lb_RoleRank;
    public UILabel lb_RoleName;
    public UILabel lb_RolePoint;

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

    public void RefreshItem()
    {
        if (m_GuildPKMemberInfo == null)
            return;

        lb_RoleRank.text = m_GuildPKMemberInfo.m_RoleRank.ToString();
        lb_RoleName.text = m_GuildPKMemberInfo.m_RoleName;
        lb_RolePoint.text = m_GuildPKMemberInfo.m_RoleScore.ToString();
    }

    void OnDestroy()
    {
        if (OnClickItem != null)
        {
            OnClickItem = null;
        }
    }

}
