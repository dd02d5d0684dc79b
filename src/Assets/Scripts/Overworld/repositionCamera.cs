/*
 * Trigger that, when Roy enters, changes the main camera's follow offset and zoom, or puts both
 * back to their originals when backToPreviousCameraState is set. It fires once, and reset lets it
 * fire again. On 4:3 screens the new offset and zoom are multiplied by aspectRatioDifference,
 * which is set to 9/7 in Start.
 */
using UnityEngine;

public class repositionCamera : resetable
{
	public bool backToPreviousCameraState;
	public Vector3 newOffset;
	public float newZoom;

	float aspectRatioDifference;
	followRoy followCam;
	cameraZoom zoomCam;
	bool alreadyZoomed;

		
	void Start ()
    {
		followCam = Camera.main.GetComponent<followRoy>();
		zoomCam = Camera.main.GetComponent<cameraZoom>();
		alreadyZoomed = false;
		aspectRatioDifference = (9.0f/7.0f);

		if(backToPreviousCameraState) {
			newOffset = Vector3.zero;
			newZoom = -1;
		}
	}

	public override void reset() {
		alreadyZoomed = false;
	}

	void OnTriggerEnter2D (Collider2D other)
    {
        bool otherIsRoy = other.CompareTag("FeetCollider") || other.CompareTag("TopCollider") || other.CompareTag("Player");
		
		if(otherIsRoy && !alreadyZoomed)
        {
			alreadyZoomed = true;

            bool isIpad = AppResolution.currentAspectRatio == AspectRatio.FourByThree;
            
			if(backToPreviousCameraState) 
			{
				followCam.backToOriginalOffset();
				zoomCam.backToOriginalZoom();

			} else {

				float diff = 1;
				if(isIpad) {
					diff = aspectRatioDifference;
				}

				followCam.overrideOffset(newOffset * diff);
				// A newZoom of 0 leaves the zoom unchanged. On a 4:3 screen, a newZoom of 7
				// becomes 7 * 9/7 = 9.
				if(newZoom != 0) {
					zoomCam.overrideZoom(newZoom * diff);
				}
			}
		}
	}
}
