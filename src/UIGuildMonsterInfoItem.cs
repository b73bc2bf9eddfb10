/*
 * List row for one role in a guild monster ranking, showing rank, name and long damage total. A
 * tap reports m_index to OnClickItem. RefreshItem returns early when m_GuildMonsterMemberInfo is
 * null, and OnDestroy clears the delegate.
 */
using UnityEngine;
using Lite.Guild;

public class UIGuildMonsterInfoItem : MonoBehaviour
{

    public UISprite spr_Bk;
    public int m_index;
    public delegate void IntDelegate(int i);
    public IntDelegate OnClickItem;
    public UIEventListener my;

    public GuildMonsterMemberInfo m_GuildMonsterMemberInfo;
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
        if (m_GuildMonsterMemberInfo == null)
            return;

        lb_RoleRank.text = m_GuildMonsterMemberInfo.m_RoleRank.ToString();
        lb_RoleName.text = m_GuildMonsterMemberInfo.m_RoleName;
        lb_RolePoint.text = m_GuildMonsterMemberInfo.m_RoleDamageNum.ToString();
    }

    void OnDestroy()
    {
        if (OnClickItem != null)
        {
            OnClickItem = null;
        }
    }

}
