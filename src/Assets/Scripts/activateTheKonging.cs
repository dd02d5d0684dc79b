/*
 * On any trigger entry, clears a pending kong trigger. It sets the trigger again only for a
 * "kongActivator" collider, and only while Roy is not in the TRIP state.
 */
using UnityEngine;

public class activateTheKonging : MonoBehaviour {

	public controlAnimationParameters animParams;
	public RoyState state;
	void OnTriggerEnter2D ( Collider2D other ) {
		animParams.cancelKong ();
		bool isNotTripping = (state.getCurrentState () != RoyState.State.TRIP);
		if (other.CompareTag ("kongActivator") && isNotTripping ) {
			animParams.kongIt();
		}
	}
}
