/*
 * Forwards Roy's contact with slideActivator triggers to the SlideSystem: entering counts only
 * while Roy is not tripping, but leaving is always reported, even if the entry was ignored.
 */
using UnityEngine;

public class keepSliding : MonoBehaviour {

	public SlideSystem mySlide;
	public RoyState state;
	
	void OnTriggerEnter2D(Collider2D other) {		

        bool isNotTripping = (state.getCurrentState() != RoyState.State.TRIP);

        if (other.CompareTag("slideActivator") && isNotTripping)
        {
            mySlide.touchingSlide();
        }
	}

	void OnTriggerExit2D(Collider2D other) {
        
        if (other.CompareTag("slideActivator"))
        {
            mySlide.stopTouchingSlide();
        }
	}
}
