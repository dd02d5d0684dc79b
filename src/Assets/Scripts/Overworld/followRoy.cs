/*
 * Moves this camera with the player. x and z follow at the current offset, and y is smoothed with
 * SmoothDamp, tracking the player only in certain situations. Before the game starts, the offset
 * is recalculated every frame from where the camera actually sits. overrideOffset and
 * backToOriginalOffset set a target offset, and lerpCamera eases toward it.
 */
using UnityEngine;

//camera Can be moved to anywhere relative to the player, it has his own script separated, with recentering and also change of state
public class followRoy : MonoBehaviour
{
	public GameObject player;
	public Vector3 offset;
	public float cameraUpLimit = 0.8f;
	public float cameraMiddle = 0.5f;
	public float cameraDownLimit = 0.4f;

	Transform playerTransform;
	roySystemsInterface royInterface;
	Rigidbody2D royBody;
	
	Vector3 originalOffset;
	Vector3 wantedOffset;
	float actualCameraFollowLerp;
	bool newLerp;
	float vel;
	float smoothTime = 0.2f;

	void Awake ()
    {
		playerTransform = player.transform;
		royBody = player.GetComponent<Rigidbody2D>();
		royInterface = player.GetComponent<roySystemsInterface>();

		originalOffset = offset;
		wantedOffset = offset;
		actualCameraFollowLerp = 0;
	}

	void Update ()
    {
		if(!GameRules.gameStarted())
        {
			offset = transform.position - playerTransform.position;
			return;
		}
		if(wantedOffset != offset) {
			// newLerp restarts the blend factor only once for each new target, so the easing
			// toward that target keeps building from frame to frame.
			if(newLerp)
            {
				newLerp = false;
				actualCameraFollowLerp = 0;
			}
			lerpCamera();
		}
		normalFollow();
	}

	void lerpCamera()
    {
		// The factor grows by 0.05 per second and reaches 1 after 20 seconds. Because each lerp
		// starts from the current offset, the approach speeds up over time.
		actualCameraFollowLerp += 0.05f * Time.deltaTime;

		if(actualCameraFollowLerp >= 1)
        {
			actualCameraFollowLerp = 1;
		}

		offset = Vector3.Lerp(offset, wantedOffset, actualCameraFollowLerp);
	}

	void normalFollow()
    {
		if(!playerTransform) { return; }

		float x = playerTransform.position.x + offset.x;
		float y = yPosition();
		float z = playerTransform.position.z + offset.z;

		transform.position = new Vector3(x,Mathf.SmoothDamp(transform.position.y,y,ref vel, smoothTime), z);
	}

	float yPosition()
    {
		float y = transform.position.y;
		float limit = Camera.main.ViewportToWorldPoint(new Vector3(0,cameraUpLimit,-10)).y;
		float middle = Camera.main.ViewportToWorldPoint(new Vector3(0, cameraMiddle, -10)).y;
		float down = Camera.main.ViewportToWorldPoint(new Vector3(0, cameraDownLimit,-10)).y;

		// The viewport heights are turned into world y values. The camera holds still while the
		// player is between the lower and upper limits and tracks the player outside them.
		if(playerTransform.position.y > limit || playerTransform.position.y < down)
        {
			y = playerTransform.position.y + offset.y; 
		} 

		if(royBody.velocity.y < -12) {
			if(playerTransform.position.y < middle) {
				y = playerTransform.position.y + offset.y;
				// Falling faster means less smoothing. At a velocity of -25, smoothTime becomes
				// 0.1.
				smoothTime = (-2.5f / royBody.velocity.y); //velocidad muy grande -> Menor smooth
			}
		}

		if(royBody.velocity.y > 20) {
			y = playerTransform.position.y + offset.y;
			// At a rising velocity of 26, smoothTime becomes 0.25. A value set here stays in place
			// until the grounded case sets it again.
			smoothTime = (6.5f / royBody.velocity.y);
		}

		
		// This check runs last, so being grounded overrides the earlier cases and sets smoothTime
		// back to 0.25.
		if(royInterface.isGrounded())
        {
			y = playerTransform.position.y + offset.y; 
			smoothTime = 0.25f;	
		}
		
		return y;
	}

	public void overrideOffset(Vector3 newOffset)
    {
		wantedOffset = newOffset;
		newLerp = true;
	}

	public void backToOriginalOffset() {
		wantedOffset = originalOffset;
		newLerp = true;
	}
}
