/*
 * Turns TouchScript gestures on this collider into TouchType values and passes them to every
 * registered RoyControllerScript. movementStateChanged classifies a swipe and stores it in
 * currentTouchType. Update forwards that stored value through usedGesture once
 * touchRecognitionDuration has passed or the finger has lifted, then resets it to None. Long-press
 * and release are forwarded as soon as they happen. usedGesture does nothing until
 * gameStartPossible(true) has been called. Before the game starts, a right swipe starts play
 * through startMenu and every other gesture is dropped. After the start, controllers receive
 * gestures only once enableRoyTouch has been called.
 */
using UnityEngine;
using System.Collections.Generic;
using TouchScript.Gestures;

public class touchRoy : MonoBehaviour
{
	public List<RoyControllerScript> controllers;
	public float touchRecognitionDuration;
	public float tabletDistanceForSwipe;
	public float phoneDistanceForSwipe;
    public startMenuScript startMenu;
	
	float minSwipeDistance;
	BoxCollider2D myBox;
	Camera myCam;
	Vector2 originalSize;
	float originalCamSize;
	LongPressGesture longPress;
	ReleaseGesture release;
	TransformGesture movementGesture;
	PressGesture pressingGesture;
	TouchType currentTouchType;
	float touchTimer;
	bool fingerLifted;
	bool canTouchRoy;
	bool canStartGame;

	void OnEnable ()
    {
		longPress = GetComponent<LongPressGesture>();
		longPress.LongPressed += longPressHandler;

		release = GetComponent<ReleaseGesture>();
		release.Released += releaseHandler;

		movementGesture = GetComponent<TransformGesture>();
		movementGesture.StateChanged += movementStateChanged;

		pressingGesture = GetComponent<PressGesture>();
		pressingGesture.Pressed += pressHandler;

		myCam = Camera.main;
		myBox = GetComponent<BoxCollider2D>();
		originalSize = myBox.size;
		originalCamSize = myCam.orthographicSize;

		// movementStateChanged compares swipe deltas against minSwipeDistance, so the tablet or
		// phone threshold must be chosen before any gesture arrives.
		changeSensibilityForDevice();
	}

	void OnDisable()
    {
		longPress.LongPressed -= longPressHandler;
		release.Released -= releaseHandler;

		movementGesture.StateChanged -= movementStateChanged;
		pressingGesture.Pressed -= pressHandler;
	}

	private void pressHandler(object sender, System.EventArgs e)
    {
	}

	private void movementStateChanged(object sender, TouchScript.Gestures.GestureStateChangeEventArgs e)
    {
        TransformGesture gesture = sender as TransformGesture;
        switch (e.State)
        {
            case Gesture.GestureState.Began:
                // When a new gesture begins, the recognition window restarts from zero, so a swipe
                // gets the full touchRecognitionDuration before Update flushes it.
                touchTimer = 0;
                break;
            case Gesture.GestureState.Changed:
                
                // A delta shorter than the threshold leaves currentTouchType as it was, so small
                // jitter cannot overwrite a swipe that was already recognised.
                if(gesture.DeltaPosition.magnitude < minSwipeDistance)
                { return; }

                Vector2 normDelta = gesture.DeltaPosition.normalized;
				// A move counts as vertical only when its y part is strictly larger, so an exact
				// diagonal such as (0.707, 0.707) is treated as horizontal.
				bool isVertical = Mathf.Abs (normDelta.y) > Mathf.Abs (normDelta.x);

				if(isVertical)
                {
                    if (normDelta.y >= 0)
                    {
						currentTouchType = TouchType.SwipeUp;
                    }
                    else
                    {
						currentTouchType = TouchType.SwipeDown;
                    }
                }
                else
                {
					// Every horizontal swipe, whether leftward or rightward, is reported as
					// SwipeRight.
					currentTouchType = TouchType.SwipeRight;
                }
                break;
            case Gesture.GestureState.Ended:
				fingerLifted = true;
                break;
        }
	}
	public void enableRoyTouch () {
		canTouchRoy = true;
	}

	private void releaseHandler(object sender, System.EventArgs e)
    {
		usedGesture(TouchType.Ended);
	}

	private void longPressHandler(object sender, System.EventArgs e)
    {
		usedGesture(TouchType.LongPress);
	}
	
	void Update ()
    {
		touchTimer += Time.deltaTime;
		// The collider grows with the camera's zoom-out. For example, with a starting size of 5
		// and a current size of 6, the factor is 6 - 5 + 1 = 2, so the box doubles; at the
		// starting size the factor is 1.
		myBox.size = originalSize * (myCam.orthographicSize - originalCamSize +1);
		// If the window runs out and no swipe was recorded, TouchType.None is what gets forwarded.
		if (touchTimer >= touchRecognitionDuration || fingerLifted)
		{
			usedGesture(currentTouchType);
			currentTouchType = TouchType.None;
		}
	}

	void usedGesture(TouchType gestureType)
    {
		if(!canStartGame) { return; }
		if(!GameRules.gameStarted())
        {
			if(gestureType == TouchType.SwipeRight) {
				startMenu.startPlaying();
			}
			return;
		}
		if(!canTouchRoy) { return; }

		for(int i = 0; i < controllers.Count; i++)
        {
			RoyControllerScript controller = controllers[i];
			controller.checkAction(gestureType);
			touchTimer = 0;
			fingerLifted = false;
		}		
	}

	public void gameStartPossible(bool isIt) {
		canStartGame = isIt;
	}

	public void addControllerScript(RoyControllerScript script)
    {
		controllers.Add(script);
	}

	public void removeControllerScript(RoyControllerScript script)
    {
		controllers.Remove(script);
	}

	void changeSensibilityForDevice()
    {
        if (AppResolution.isTablet)
        {
			minSwipeDistance = tabletDistanceForSwipe;

		} else {
			minSwipeDistance = phoneDistanceForSwipe;
		}
	}

	public bool canStart() {
		return canStartGame;
	}
}
