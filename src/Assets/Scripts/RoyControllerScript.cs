/*
 * Turns each recognised touch gesture into a requested state on the RoyState found among this
 * object's children, inactive ones included. Whether a request takes effect is left to wantsTo.
 */
using UnityEngine;

public class RoyControllerScript : MonoBehaviour {
	private float timer;
	private RoyState state;

	void Awake() {
		state = GetComponentInChildren<RoyState> (true);
	}

	public void checkAction(TouchType touchType) {
		// Swipe up and tap both request a jump. Gestures not matched by any branch below are
		// ignored.
		bool tapped = ( touchType == TouchType.SwipeUp || touchType == TouchType.Tap );
		bool slided = ( touchType == TouchType.SwipeDown );
		bool swipedRight = (touchType == TouchType.SwipeRight);
		bool longPressed = (touchType == TouchType.LongPress);
		if (tapped) {
			state.wantsTo (RoyState.State.JUMP);
		} else if (longPressed) {
			state.wantsTo (RoyState.State.FLY);
		} else if ( slided ) {
			state.wantsTo (RoyState.State.SLIDE);
		} else if (swipedRight) {
			state.wantsTo (RoyState.State.FORWARDJUMP);
		} else if ( touchType == TouchType.Ended ) {
			state.wantsTo( RoyState.State.STOPFLY);
		}
	}
}
