/// <summary>
/// 分享与邀请的领取状态
/// </summary>
public class ShareReceiveState
{
    /// <summary>
    /// Stays null until Instance is first read.
    /// </summary>
    private static ShareReceiveState instance;

    public byte bShareSian;
    public byte bInviteFB;
    public byte bShareFBCount;
    public byte bShareSinaCount;
    /// <summary>
    /// Starts at 1, while the other flags and counts start at 0.
    /// </summary>
    public byte bShareFB = 1;

    public ShareReceiveState()
    {
    }

    public static ShareReceiveState Instance
    {
        get
        {
            // Created on first access; later reads return that same object.
            if (instance == null)
            {
                instance = new ShareReceiveState();
            }
            return instance;
        }
    }
}
