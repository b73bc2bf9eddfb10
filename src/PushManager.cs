/// <summary>
/// Push notifications come from the publisher SDK on the device, which is absent here; the boot
/// starts the service once the config is read.
/// </summary>
public class PushManager
{
    public static PushManager myPushMgr = new PushManager();

    public void InitPushService()
    {
        UTools.__LogInfo("InitPushService");
    }
}
