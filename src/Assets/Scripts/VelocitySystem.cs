/*
 * Drives the runner's horizontal speed each physics step while he is grounded. The speed is
 * runVelocity scaled by the game speed. A trip cuts the speed and blocks recovery for
 * speedInertiaTime seconds. When that timer runs out, full runVelocity comes back and, if RoyState
 * accepted the trip, the runner is sent back to RUN. The timer shrinks as the game speeds up.
 */
using UnityEngine;

public class VelocitySystem : MonoBehaviour {
	public float speedInertiaTime;
	public float runVelocity;
	public GroundCheckSystem royGroundCheck;
	float speedInertiaClock;
	float lerpSpeedClock;
	Rigidbody2D myBody;
	float actualVelocity;
	bool canChangeSpeed;
	bool tripping;
	GameSpeedSystem gameSpeedSystem;
	private RoyState state;
	private controlAnimationParameters animationControl;
	bool sentBackForDead;
	private float lastSpeed;
	private float originalTripTime;
	public bool adjustTripTimeBySpeed = true;


	void Awake () {
		animationControl = GetComponentInParent<controlAnimationParameters> ();
		myBody = GetComponentInParent<Rigidbody2D> ();
		state = GetComponent<RoyState> ();
		lerpSpeedClock = 0;
		speedInertiaClock = 0;
		actualVelocity = runVelocity;
		canChangeSpeed = true;
		tripping = false;
		originalTripTime = speedInertiaTime;
	}

	void Start() {
		gameSpeedSystem = GameObject.FindGameObjectWithTag ("GameSpeedSystem").GetComponent<GameSpeedSystem> ();		
	}

	void FixedUpdate () {
		if ( GameRules.royIsDead() ) {
			return;
		}
		// Trip time is inverse to raw game speed. For example, 2 s at speed 4 lasts 0.5 s. It is
		// recomputed only when the speed changes.
		if (adjustTripTimeBySpeed) {
			if (lastSpeed != this.gameSpeedSystem.getRawActualSpeed ()) {
				lastSpeed = this.gameSpeedSystem.getRawActualSpeed ();
				speedInertiaTime = originalTripTime / lastSpeed;
			}
		}
		speedInertiaClock += Time.fixedDeltaTime;
		lerpSpeedClock += Time.fixedDeltaTime;
		if (speedInertiaClock > speedInertiaTime) {
			speedInertiaClock = 0;
			canChangeSpeed = true;
			if (tripping) {
				tripping = false;
				state.backToRunningFrom(RoyState.State.TRIP);
			}
		}
		checkActualVelocity ();
		// Multiplying by fixedDeltaTime makes this a per-step amount.
		float actualSpeedForRoy = actualVelocity * gameSpeedSystem.getActualSpeed () * Time.fixedDeltaTime;
		if ( royGroundCheck.isGrounded() ) {
			// lerpSpeedClock is never reset. Lerp clamps t at 1, so after one second the target
			// velocity is applied outright.
			myBody.velocity = Vector2.Lerp (myBody.velocity, new Vector2 (actualSpeedForRoy, myBody.velocity.y), lerpSpeedClock);
		}
	}
	void checkActualVelocity() {
		if (actualVelocity < runVelocity) {
			if ( canChangeSpeed ) {
				royHasToRunFaster();
			}
		}
	}
	void royHasToRunFaster() {
		if (canChangeSpeed ) {
			actualVelocity = runVelocity;
			canChangeSpeed = false;
		}
	}
	/// <summary>
	/// The speed cut applies even if RoyState refuses the trip. For example, 10 × 0.5 gives 5 until
	/// the timer expires. Only the later return to RUN depends on the trip being accepted.
	/// </summary>
	public void modifySpeedForTripBy(float velocityPercentage) {
		state.wantsTo (RoyState.State.TRIP);
		actualVelocity = actualVelocity * velocityPercentage;
		speedInertiaClock = 0;
		canChangeSpeed = false;
		// The state is read back after the request because wantsTo can ignore it.
		tripping = (state.getCurrentState () == RoyState.State.TRIP);
	}
	public float getRunVelocity() {
		return runVelocity;
	}
}
