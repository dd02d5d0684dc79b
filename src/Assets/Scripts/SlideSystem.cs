/*
 * Runs a timed slide. TryToSlide starts it, and FixedUpdate counts physics time and ends it after
 * slideTime, unless touchingSlide has set the hold flag; ending it returns Roy to running. With
 * adjustBySpeed, slideTime is rescaled whenever the game speed changes.
 */
using UnityEngine;

public class SlideSystem : MonoBehaviour {
	public float slideTime = 0.5f;
	public bool adjustBySpeed;
	public GameSpeedSystem speedSystem;
	private Animator anim;
	private bool keepOnSliding;
	private bool slide;
	private float slideClock;
	private float lastSpeed;
	private float originalSlideTime;
	private RoyState royState;

	void Awake() {
		anim = GetComponentInParent<Animator> ();
		slide = false;
		keepOnSliding = false;
		royState = GetComponent<RoyState> ();
		lastSpeed = speedSystem.getRawActualSpeed ();
		originalSlideTime = slideTime;
	}
	void FixedUpdate () {
		if (adjustBySpeed) {
			if (lastSpeed != speedSystem.getRawActualSpeed ()) {
				lastSpeed = speedSystem.getRawActualSpeed ();
				// Divides the inspector value kept in Awake, so repeated speed changes don't
				// compound; e.g. 0.5 at speed 2 gives 0.25 seconds.
				slideTime = originalSlideTime / lastSpeed;
			}
		}
		slideClock += Time.fixedDeltaTime;
		// The clock keeps running between slides, which is why TryToSlide resets it before each
		// new one.
		if (slideClock > slideTime && slide && !keepOnSliding) {
			slideClock = 0;
			slide = false;
			soundControl.stopSlide();
			royState.backToRunningFrom(RoyState.State.SLIDE);
			anim.SetBool("slide", false);
		}
	}
	public void TryToSlide() {
		// A slide already in progress is neither restarted nor extended.
		if (!slide) {
			slideClock = 0;
			soundControl.playSlide();
			slide = true;
			anim.SetBool("slide", true);
			GameStats.slided ();
		}
	}
	public void touchingSlide() {
		keepOnSliding = true;
	}
	public void stopTouchingSlide() {
		keepOnSliding = false;
	}
}
