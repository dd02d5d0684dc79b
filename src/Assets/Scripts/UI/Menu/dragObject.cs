/*
 * Drags this Rigidbody2D along one axis with TouchScript transform gestures and moves dragger to
 * the touch point. Velocity comes from the gesture delta along the chosen axis (x when
 * shouldDragInX is set, y otherwise) and is clamped to maxVelocity. One second after each drag
 * start, FixedUpdate begins comparing dragger's y with the touch. When the gap is under 20 or over
 * 300, it stops the body and sets stopDrag. The next off-axis move clears that state, and the
 * following on-axis move restarts the drag at the current touch.
 */
using UnityEngine;
using TouchScript.Gestures;

//dragea el objeto en un vector establecido
public class dragObject : MonoBehaviour
{
	public bool shouldDragInX;
	public GameObject dragger;
	public float minSwipeDistance;
	public float velocity;
	public float maxVelocity;

	TransformGesture gesture;
	TransformGesture lastGest;
	Rigidbody2D rb;
	bool stopDrag; 
	bool draggingAgainWithoutLifting;
	bool checkDrag;

	void OnEnable()
    {
		gesture = GetComponent<TransformGesture>();
		rb = GetComponent<Rigidbody2D>();
		gesture.TransformStarted += transformStartedHandler;
		gesture.TransformCompleted += transformCompletedHandler;
		
		gesture.StateChanged += transformChanged;
	}

	void dragInY(TransformGesture gest) {
		Vector2 normDelta = gest.DeltaPosition.normalized;
		bool vertical = Mathf.Abs (normDelta.y) > Mathf.Abs (normDelta.x);

		if(vertical && !stopDrag) {
			Vector2 val = gest.DeltaPosition;
			val.x = 0;
			// Example: a delta of (3, 8) with velocity 2 gives (0, 16); with maxVelocity 10, that
			// is clamped to (0, 10).
			rb.velocity = val * velocity;
			if(Mathf.Abs(rb.velocity.y) > maxVelocity) {
				if(rb.velocity.y > 0) {
					rb.velocity = new Vector2(0, maxVelocity);
				} else {
					rb.velocity = new Vector2(0, - maxVelocity);
				}
			}

			// After a stop, the first valid move starts the drag again at the touch's current
			// position.
			if(draggingAgainWithoutLifting) {
				startDrag(gest.ScreenPosition);
				draggingAgainWithoutLifting = false;
			}

		} else {
			// Off-axis movement while stopped clears the stop and marks that the next on-axis move
			// should restart the drag.
			if(stopDrag) {
				stopDrag = false;
				checkDrag = false;
				draggingAgainWithoutLifting = true;
			}
		}
	}

	void dragInX(TransformGesture gest) {
		Vector2 normDelta = gest.DeltaPosition.normalized;
		bool vertical = Mathf.Abs (normDelta.y) > Mathf.Abs (normDelta.x);
		
		if(!vertical && !stopDrag) {
			Vector2 val = gest.DeltaPosition;
			val.y = 0;
			rb.velocity = val * velocity;
			if(Mathf.Abs(rb.velocity.x) > maxVelocity) {
				if(rb.velocity.x > 0) {
					rb.velocity = new Vector2(maxVelocity, 0);
				} else {
					rb.velocity = new Vector2(-maxVelocity, 0);
				}
			}
			if(draggingAgainWithoutLifting) {
				startDrag(gest.ScreenPosition);
				draggingAgainWithoutLifting = false;
			}
		} else {
			if(stopDrag) {
				stopDrag = false;
				checkDrag = false;
				draggingAgainWithoutLifting = true;
			}
		}
	}

	public void transformChanged (object sender, GestureStateChangeEventArgs e) {
		TransformGesture gest = sender as TransformGesture;
		// FixedUpdate reads the touch position from lastGest, and it skips all checks until a
		// gesture has changed state at least once.
		lastGest = gest;

		switch (e.State) {
		case Gesture.GestureState.Began:
			startDrag(gest.ScreenPosition);
			break;
		case Gesture.GestureState.Changed:
			// Deltas shorter than minSwipeDistance are ignored, so the body keeps its last
			// velocity.
			if (gest.DeltaPosition.magnitude < minSwipeDistance) {return;}

			if(!shouldDragInX) {
				dragInY(gest);
			} else {
				dragInX(gest);
			}
			break;
		case Gesture.GestureState.Ended:
			stopDrag = false;
			checkDrag = false;
			break;
		}
	}

	void OnDisable()
    {
		gesture.TransformStarted -= transformStartedHandler;
		gesture.TransformCompleted -= transformCompletedHandler;
		gesture.StateChanged -= transformChanged;
	}

	void FixedUpdate() {
		if(lastGest == null) { return; }

		if(checkDrag) {
			float dif = Mathf.Abs(dragger.transform.position.y - lastGest.ScreenPosition.y); //Esto uso esto en lugar de position delta porque si el stick funciona pero el slider no es por que el delta devuelve 0 porque la posicion nueva es
			// Example: a gap of 15 or 350 stops the drag, while a gap of 100 lets it continue.
			bool valInY = dif < 20f || dif > 300f; 

			if(valInY) { //el stick tiene que moverse en la la horizontal de la barra
				stopDrag = true;
				rb.velocity = Vector2.zero;
			}
		}
	}

	void shouldCheckDrag() {
		checkDrag = true;
	}

	void startDrag(Vector2 gestPos)
    {
		stopDrag = false;
		checkDrag = false;
		dragger.transform.position = gestPos;
		// The check starts one second later. Each drag start queues a separate delayed call.
		Invoke("shouldCheckDrag",1);
	}

	public void transformStartedHandler (object sender, System.EventArgs e) {
	}

	public void transformCompletedHandler (object sender, System.EventArgs e) {
	}

	public void moveToStartPos ()
    {
	}

	public void cancelDrag ()
    {
	}
}
