// Stand-in for the Tapjoy SDK's TapjoyEventRequest (an action an ad asks for), only named by ITapjoyEvent.DidRequestAction; the ad service is absent, so none arrives.
public class TapjoyEventRequest
{
}
