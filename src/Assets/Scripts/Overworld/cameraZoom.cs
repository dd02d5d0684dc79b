/*
 * Sets the main camera's orthographic size on every physics step. A base size, scaled by game
 * speed, is used normally, and the target grows to maxZoomOut times that base while Roy is
 * airborne and rising fast. The base starts from the start size for the current aspect ratio.
 * overrideZoom fixes the base until backToOriginalZoom is called. followMainCam reads the base
 * through normalSize.
 */
using UnityEngine;

public class cameraZoom : MonoBehaviour
{
    public GameObject roy;

	public float startCameraSizeWide;
	public float startCameraSizeiPad;
	public GroundCheckSystem groundCheck;
	public float maxZoomOut = 3.0f;
	public float cameraZoomOut = 0.005f;

	bool letsZoom;
	bool lastLetsZoom;
	Camera myCamera;
	float minCameraSize;
	float normalCameraSize;
	float maxCameraSize;
	float actualCameraZoomLerp;
	float lastSize;
	bool overridenZoom;
	Rigidbody2D royBody;
	GameSpeedSystem gameSpeedSystem;

	private void Awake()
    {
		royBody = roy.GetComponent<Rigidbody2D>();
		myCamera = GetComponent<Camera>();
		gameSpeedSystem = GameObject.FindGameObjectWithTag("GameSpeedSystem").GetComponent<GameSpeedSystem>();
        AspectRatio myAspectRatio = AppResolution.currentAspectRatio;
        if(myAspectRatio == AspectRatio.FourByThree) {
			minCameraSize = startCameraSizeiPad;

		} else {
			minCameraSize = startCameraSizeWide;
		}

		normalCameraSize = minCameraSize;
		lastSize = normalCameraSize;

		maxCameraSize = minCameraSize * maxZoomOut;
		actualCameraZoomLerp = 0;
	}
	void FixedUpdate ()
    {
		if(!royBody) { return; }
		if(!overridenZoom) {
			// With minCameraSize 5, a raw speed of 1 gives 5 * (2 / 2) = 5, and a raw speed of 3
			// gives 5 * (4 / 2) = 10.
			normalCameraSize = minCameraSize * ((gameSpeedSystem.getRawActualSpeed() + 1)/2);
			maxCameraSize = normalCameraSize * maxZoomOut;
		}

		if(lastSize != normalCameraSize) {
			lastSize = normalCameraSize;
			// A new base size restarts the interpolation from zero, so the camera eases toward the
			// new size instead of snapping to it.
			actualCameraZoomLerp = 0;
		}
		zoomCamera();
	}

	void zoomCamera()
    {
		float velocityLimit = 5.5f;
		// The camera zooms out only while Roy is off the ground and moving upward faster than 5.5
		// units per second.
		letsZoom = !groundCheck.isGrounded() && royBody.velocity.y > velocityLimit;
				
		float newSize = normalCameraSize;

		if(letsZoom) {
			newSize = maxCameraSize;
		} 

		if(lastLetsZoom == letsZoom) {
			// The blend factor keeps growing while the zoom state stays the same and is capped at
			// 1; a flip in the state resets it to 0. With cameraZoomOut 0.005 and a fixedDeltaTime
			// of 0.02, it gains 0.0001 per step.
			actualCameraZoomLerp += cameraZoomOut * Time.fixedDeltaTime;

			if(actualCameraZoomLerp >= 1)
			{
				actualCameraZoomLerp = 1;
			}
		} else {
			actualCameraZoomLerp = 0;
		}
		lastLetsZoom = letsZoom;

		// Each step lerps from the camera's current size, so the change compounds into a gradual
		// approach toward newSize.
		myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize, newSize, actualCameraZoomLerp);
	}

	public float normalSize() {
		return normalCameraSize;
	}

	public void overrideZoom(float newNormalCameraSize) {
		overridenZoom = true;
		normalCameraSize = newNormalCameraSize;
		maxCameraSize = newNormalCameraSize * maxZoomOut;
	}

	public void backToOriginalZoom() {
		overridenZoom = false;
	}
}
