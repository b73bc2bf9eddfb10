using UnityEngine;

/// <summary>
/// The main screens' chat line: shows the latest chat message; a click opens the social frame.
/// </summary>
public class chatInforScript : MonoBehaviour
{
    public UILabel lb_Chat;

    void Start()
    {
        GlobalTools.Instance.OnChat += OnChat;
        int count = GlobalTools.Instance.chatRecordList.Count;
        if (count > 0)
        {
            OnChat(GlobalTools.Instance.chatRecordList[count - 1]);
        }
    }

    void OnDestroy()
    {
        GlobalTools.Instance.OnChat -= OnChat;
    }

    void OnChat(GlobalTools.chatInfor ci)
    {
        lb_Chat.text = SocialFrame.GetChannelSring(ci.channel, ci.target, ci.exInfor, ci.exInfor2) + ci.content;
    }

    void OnClick()
    {
        CommonUIManager.Instance.ShowUI(ID_FRAME.ID_SOCIAL_FRAME);
    }
}
