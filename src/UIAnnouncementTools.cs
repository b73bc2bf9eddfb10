using System.Collections.Generic;

/// <summary>
/// Where the chat and marquee screens listen for announcements: the chat, guild chat and
/// marquee events and the chat record that GlobalTools keeps.
/// </summary>
public class UIAnnouncementTools
{
    public static UIAnnouncementTools Instance = new UIAnnouncementTools();

    public event GlobalTools.ChatDelegate OnChat
    {
        add { GlobalTools.Instance.OnChat += value; }
        remove { GlobalTools.Instance.OnChat -= value; }
    }

    public event GlobalTools.ChatDelegate OnGuildChat
    {
        add { GlobalTools.Instance.OnGuildChat += value; }
        remove { GlobalTools.Instance.OnGuildChat -= value; }
    }

    public event GlobalTools.MarqueeDelegate OnMaquee
    {
        add { GlobalTools.Instance.OnMaquee += value; }
        remove { GlobalTools.Instance.OnMaquee -= value; }
    }

    public List<GlobalTools.chatInfor> chatRecordList
    {
        get { return GlobalTools.Instance.chatRecordList; }
    }
}
