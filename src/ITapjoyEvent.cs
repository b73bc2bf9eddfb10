/// <summary>
/// Callbacks for a sent TapjoyEvent: success with whether content is available, failure with an
/// error text, content shown or hidden, and action requests.
/// </summary>
public interface ITapjoyEvent
{
	void SendEventSucceeded (TapjoyEvent tapjoyEvent, bool contentIsAvailable);

	void SendEventFailed (TapjoyEvent tapjoyEvent, string error);

	void ContentDidAppear(TapjoyEvent tapjoyEvent);

	void ContentDidDisappear(TapjoyEvent tapjoyEvent);

	void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);
}
