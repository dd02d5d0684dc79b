/*
 * Keeps this object at the main camera's x and y, or at a fixed y, and eases its z toward a depth
 * taken from the camera's zoom. The z starts at zPos. Changes in cameraZoom's base size then shift
 * it, and it is scaled further by how far the current orthographic size is above that base.
 * Nothing moves until the game has started.
 */
using UnityEngine;


public class followMainCam : MonoBehaviour
{
	public GameObject player;
	public bool followInYWhenItGoesDown = true;
	public bool changeBaseZPositionfromMainCam;
	public float zPos;

	float zVariance = 0.08f;
	Vector3 offset;
	followRoy mainCamFollow;
	Transform mainCamTransform;
	cameraZoom mainCamZoom;
	Vector3 originalPosition;
	Transform playerTransform;
	roySystemsInterface royInterface;

	bool started;
	float baseZpos;
	float lastOrtSize;

	float velZ;
	float smoothTime = 0.1f;

	void Start ()
    {
		mainCamTransform = Camera.main.transform;

		mainCamFollow = Camera.main.GetComponent<followRoy>();
		offset = mainCamFollow.offset;
		offset.z = zPos;
		playerTransform = player.transform;
		royInterface = player.GetComponent<roySystemsInterface>();

		originalPosition = transform.position;
		baseZpos = offset.z;
		mainCamZoom = Camera.main.GetComponent<cameraZoom>();
	}


	void Update ()
    {
		if(!GameRules.gameStarted()) {return; }
		startFollowIfGrounded();
		checkBaseZpos();

		Vector3 newPosition = calculateNewPosition();

		transform.position = new Vector3(newPosition.x,newPosition.y, Mathf.SmoothDamp(transform.position.z, newPosition.z, ref velZ, smoothTime));
	}

	void checkBaseZpos()
    {
		if(changeBaseZPositionfromMainCam) {
			float actualOrtSize = mainCamZoom.normalSize();

			if(actualOrtSize != lastOrtSize) {
				float sizeVariation = actualOrtSize - lastOrtSize;
				lastOrtSize = actualOrtSize;

				// The base depth moves opposite to the base size. If the size goes from 5 to 7,
				// baseZpos drops by 2.
				baseZpos = baseZpos - sizeVariation;
			}
		}
	}

	Vector3 calculateNewPosition()
    {
		Vector3 newPosition = mainCamTransform.position;

		float firstOrtSize = mainCamZoom.normalSize();
		float orthoSize = Camera.main.orthographicSize;

		// Example: orthographic size 8 and base size 5 give (8 - 5) * 0.08 + 1 = 1.24, so a
		// baseZpos of -10 becomes a z of -12.4.
		float missingOrtSize = (orthoSize - firstOrtSize) * zVariance + 1;
		float variationNew = baseZpos * missingOrtSize;

		newPosition.z = variationNew;

		if(!followInYWhenItGoesDown)
        {
			// When following downward is off, y stays at the vertical offset copied from followRoy
			// in Start.
			newPosition.y = offset.y;
		}
		return newPosition;
	}

	void startFollowIfGrounded()
    {
		// The base size is recorded the first time Roy is grounded, and later changes in
		// checkBaseZpos are measured against it.
		if(!started && royInterface.isGrounded())
        {
			started = true;
			if(changeBaseZPositionfromMainCam) {
				lastOrtSize = mainCamZoom.normalSize();	
			}
		}
	}
}
