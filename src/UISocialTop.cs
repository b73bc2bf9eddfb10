/*
 * One menu object registers itself as the shared instance in Awake, wires its five buttons, then
 * hides itself. Show stores the target player's id, channel and name on that instance, opens it
 * and turns buttons on or off by the flags. Each button acts on the stored name (button 3 switches
 * the social frame to private chat) and then hides the menu. Show does nothing until Awake has set
 * the instance.
 */
using UnityEngine;

/// <summary>
/// The menu over a player in the social lists: add friend, delete friend, block, private chat,
/// look up. Show turns each button on or off by its flag, in that order.
/// </summary>
public class UISocialTop : MonoBehaviour
{
    static UISocialTop s_Instance;

    public UIEventListener[] btns;

    long m_RoleID;
    ChatChannel m_Channel;
    string m_Name;

    void Awake()
    {
        s_Instance = this;
        // Buttons 0 and 2 both call RequestAddFriend; only the relation type differs, friend
        // versus bad guy.
        btns[0].onClick += delegate(GameObject go) { RelationshipManager.MyRelationshipManager.RequestAddFriend(m_Name, RelationType.Relation_Friend); Hide(); };
        btns[1].onClick += delegate(GameObject go) { RelationshipManager.MyRelationshipManager.RequestDeleteFriend(m_Name, RelationType.Relation_Friend); Hide(); };
        btns[2].onClick += delegate(GameObject go) { RelationshipManager.MyRelationshipManager.RequestAddFriend(m_Name, RelationType.Relation_BadGuy); Hide(); };
        btns[3].onClick += delegate(GameObject go)
        {
            SocialFrame frame = CommonUIManager.Instance.GetFrame(ID_FRAME.ID_SOCIAL_FRAME) as SocialFrame;
            if (null != frame)
            {
                frame.ChangePersonal();
            }
            Hide();
        };
        btns[4].onClick += delegate(GameObject go) { RelationshipManager.MyRelationshipManager.RequestFindPlayer(m_Name); Hide(); };
        // The menu starts hidden, and only Show opens it again.
        gameObject.SetActive(false);
    }

    public static void Show(long roleID, ChatChannel channel, string name, bool[] operate)
    {
        if (null == s_Instance)
        {
            return;
        }
        s_Instance.m_RoleID = roleID;
        s_Instance.m_Channel = channel;
        s_Instance.m_Name = name;
        s_Instance.gameObject.SetActive(true);
        // The loop stops at the shorter of btns and operate, so buttons past operate's length keep
        // their earlier active state.
        for (int i = 0; i < s_Instance.btns.Length && i < operate.Length; i++)
        {
            s_Instance.btns[i].gameObject.SetActive(operate[i]);
        }
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
