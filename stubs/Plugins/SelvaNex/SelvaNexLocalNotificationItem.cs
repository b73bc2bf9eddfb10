// Stand-in for the publisher SDK's SelvaNexLocalNotificationItem data class: a local notification request; filled and read by the SelvaNex wrappers in src.
public class SelvaNexLocalNotificationItem
{
    public string Title;
    public string Message;
    public string BarMessage;
    public int NotifyId;
    public int Interval;
    public string CallbackParams;
}
