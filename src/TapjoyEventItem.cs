/*
 * Declares ad view types and a callback interface that reports an event's send result, its content
 * appearing and disappearing, and requested actions.
 */
using UnityEngine;

public enum TapjoyViewType {
	OFFERWALL = 0,
	FULL_SCREEN_AD = 1,
	VIDEO_AD = 2
};

public interface ITapjoyEvent
{
	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	void SendEventFailed(TapjoyEvent tapjoyEvent, string error);

	void ContentDidAppear(TapjoyEvent tapjoyEvent);
	void ContentDidDisappear(TapjoyEvent tapjoyEvent);

	void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);
}
