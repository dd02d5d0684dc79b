/*
 * Coordinates the runner's movement states. Input and other scripts call wantsTo with a requested
 * state, and it checks the request against the current state before calling the jump, fly, slide,
 * forward-jump and gravity components. Those components are fetched from the same GameObject in
 * Start, so wantsTo must not run before Start. Ground contact later returns the runner to RUN
 * through backToRunningFrom.
 */
using UnityEngine;

public class RoyState : MonoBehaviour {
	public GroundCheckSystem groundCheck;

	private State currentState;
	private Jump jumpSystem;
	private FlySystem flySystem;
	private SlideSystem slideSystem;
	private ForwardJumpSystem forwardJumpSystem;
	private gravityControl gravity;

	void Start () {
		jumpSystem = GetComponent<Jump> ();
		flySystem = GetComponent<FlySystem> ();
		slideSystem = GetComponent<SlideSystem> ();
		forwardJumpSystem = GetComponent<ForwardJumpSystem> ();
		gravity = GetComponent<gravityControl> ();
		currentState = State.RUN;
	}
	/// <summary>
	/// Sets RUN and heavy gravity whatever state is passed.
	/// </summary>
	public void backToRunningFrom(State aState) {
		currentState = State.RUN;
		gravity.useHeavyGravity ();
	}
	public void wantsTo(State newState) {
		// The inTheAir flag also counts RUN, and the guard after it relies on that.
		bool running = (currentState == State.RUN);
		bool inTheAir = (currentState == State.JUMP || running || currentState == State.STOPFLY);
		bool flying = (currentState == State.FLY);
		bool tripping = (currentState == State.TRIP);
		// Only RUN, JUMP, STOPFLY and FLY accept requests. SLIDE, FORWARDJUMP, FALL, TRIP and DEAD
		// ignore every request except DEAD.
		if ( ( ( !running && !inTheAir && !flying ) || tripping ) && newState != State.DEAD ) {
			return;
		}
		switch (newState) {
		case State.TRIP:
			currentState = State.TRIP;
			break;
		case State.JUMP:
			if (running) {
				gravity.useNormalGravity ();
				jumpSystem.TryToJump ();
				currentState = State.JUMP;
			} else {
				// The state becomes JUMP only if the double jump is allowed.
				if (jumpSystem.tryToDoubleJump (gravity)) {
					currentState = State.JUMP;
				}
			}
			break;
		case State.FLY:
			if (inTheAir) {
				if (flySystem.TryToFly ()) {
					currentState = State.FLY;
				}				
			}
			break;
		case State.STOPFLY:
			if (flying) {
				flySystem.stopFlying ();
				currentState = State.STOPFLY;
				groundCheck.returnToRunWhenGrounded ();
			}
			break;
		case State.FALL:
			break;
		case State.SLIDE:
			if(running) {
				slideSystem.TryToSlide();
				currentState = State.SLIDE;
			} else if ( inTheAir || flying || currentState == State.STOPFLY ) {
				soundControl.playGoDown();
				gravity.useReallyHeavyGravity();
				groundCheck.returnToRunWhenGrounded();
			}
			break;
		case State.FORWARDJUMP:
			if(running) {
				gravity.useNormalGravity();
				forwardJumpSystem.TryToForwardJump();
				currentState = State.FORWARDJUMP;
			}
			break;
		case State.DEAD:
			currentState = State.DEAD;
			break;
		default:
			// Only a RUN request reaches this branch, because every other value has its own case.
			backToRunningFrom (State.RUN);
			break;
		}
	}
	public State getCurrentState() {
		return currentState;
	}

	public enum State {RUN, JUMP, FLY, STOPFLY, FALL, TRIP, SLIDE, FORWARDJUMP, DEAD};
}
