// Stand-in for the Tapjoy SDK's TapjoyEvent (an ad event), only named by ITapjoyEvent's callbacks; the ad service is absent, so no event is ever sent.
public class TapjoyEvent
{
}
