using System.Collections.Generic;

/// <summary>
/// Where the chat and marquee screens listen for announcements: announcement lines of the chat
/// and guild chat (with their own record), and the marquee events of GlobalTools.
/// </summary>
public class UIAnnouncementTools
{
    public static UIAnnouncementTools Instance = new UIAnnouncementTools();

    public event GlobalTools.ChatDelegate OnChat;

    public event GlobalTools.ChatDelegate OnGuildChat;

    public event GlobalTools.MarqueeDelegate OnMaquee
    {
        add { GlobalTools.Instance.OnMaquee += value; }
        remove { GlobalTools.Instance.OnMaquee -= value; }
    }

    public List<GlobalTools.chatInfor> chatRecordList = new List<GlobalTools.chatInfor>();
}
