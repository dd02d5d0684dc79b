/*
 * Applies a trip hit to Roy, only while he is grounded and not already tripping. It shakes the
 * camera, plays the hit effect and the animation trigger named by type, tints the sprites, resets
 * the combo, moves the fire forward and slows him through VelocitySystem. Update clears the
 * tripping flag and the tint once timeBetweenTrips has passed, which sets the cooldown between
 * trips. The invincibility flag is only stored and reported here.
 */
using UnityEngine;

public class TripSystem : MonoBehaviour {
	public float timeBetweenTrips = 1;
	public comboKeeper combo;
	public GroundCheckSystem royGroundCheck;
	public shake cameraShake;
	public ParticleSystem hitEffect;
	public getHitColorize colorizeWhenHit;
	public Move fireBeingMove;
	
	public roySystemsInterface royInterface;

	bool tripping;
	float tripClock;
	bool invincible;
	private Animator anim;
	private VelocitySystem velocitySystem;
	private RoyState state;
	private Rigidbody2D myBody;
	private gravityControl gravity;

	void Awake () {
		anim = GetComponentInParent<Animator> ();
		myBody = GetComponentInParent<Rigidbody2D> ();
		velocitySystem = GetComponent<VelocitySystem> ();
		gravity = GetComponent<gravityControl> ();
		state = GetComponent<RoyState> ();
		tripping = false;
		invincible = false;
	}
	void Update() {
		// Only a new trip resets the clock, so once the cooldown is over the flag is cleared and
		// stopColoring is called again every frame.
		tripClock += Time.deltaTime;
		if (tripClock > timeBetweenTrips) {
			tripping = false;
			colorizeWhenHit.stopColoring();
		}
	}
	public void makeRoyTripBy(float velocityPercentage, string type) {
		if (royGroundCheck.isGrounded () && !tripping) {
			cameraShake.shakeIt ();
			hitEffect.Play ();
			bool iAmTripping = (state.getCurrentState () == RoyState.State.TRIP);
			if (iAmTripping) {
				anim.SetTrigger ("goBack");
			}
			anim.SetTrigger (type);
			checkTripType(type);
			colorizeWhenHit.gotHit ();
			combo.royTripped ();
			tripClock = 0;
			GameStats.tripped ();
			fireBeingMove.advanceToRoy ();
			velocitySystem.modifySpeedForTripBy (velocityPercentage);
			tripping = true;
		}
	}
	public void enableInvincibility() {
		invincible = true;
	}
	public void disableInvincibility() {
		invincible = false;
	}
	public bool isInvincible() {
		return invincible;
	}
	private void checkTripType(string type) {
		// Only "fire" changes physics: it restores normal gravity and adds an upward impulse of
		// 700 scaled by the fixed time step. "rollover" and "chomped" reuse the fallback sound,
		// and any other type plays nothing.
		if (type == "fire") {
			soundControl.playBurnSound ();
			gravity.useNormalGravity();
			myBody.AddForce( (Vector2.up * 700) * Time.fixedDeltaTime, ForceMode2D.Impulse );
		} else if ( type == "tripped" ) {
			soundControl.playTripSound ();
		} else if ( type == "fallback" ) {
			soundControl.playFallbackSound ();
		} else if ( type == "rollover" ) {
			soundControl.playFallbackSound ();
		} else if ( type == "chomped" ) {
			soundControl.playFallbackSound ();
		}
	}
}
