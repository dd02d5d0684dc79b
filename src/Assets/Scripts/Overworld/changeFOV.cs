/*
 * Sets this camera's field of view once on load: fourByThreeFOV on 4:3 screens and widescreenFOV
 * for every other aspect ratio.
 */
using UnityEngine;

public class changeFOV : MonoBehaviour {
	Camera myCam;
	public float widescreenFOV;
	public float fourByThreeFOV;

	// Use this for initialization
	void Awake () {
		myCam = GetComponent<Camera>();
        AspectRatio myAspectRatio = AppResolution.currentAspectRatio;
        if(myAspectRatio == AspectRatio.FourByThree) {
			myCam.fieldOfView = fourByThreeFOV;
		} else {
			myCam.fieldOfView = widescreenFOV;
		}
	}
}
