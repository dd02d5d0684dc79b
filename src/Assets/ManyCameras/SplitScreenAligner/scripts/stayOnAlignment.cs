/*
 * Keeps the object at a fixed world point taken from one of nine anchor points of a camera's pixel
 * rect. Awake converts that point to world space once and adds an offset, and Update writes the
 * result back every frame.
 */
using UnityEngine;

public class stayOnAlignment : MonoBehaviour {

	public enum Alignment
	{
		TopLeft, 		MiddleLeft, 		BottomLeft, 
		TopCenter,		MiddleCenter, 		BottomCenter, 
		TopRight, 		MiddleRight, 		BottomRight
	};

	public Camera myCamera;
	public Alignment 	align;
	public Vector2 pixelOffset;
    private Vector3 alignPosition;

	void Awake () {
		Vector2 pixelPos = pixelAlignment ();
		// The object's current z is used as the depth for the screen-to-world conversion.
		alignPosition =
			myCamera.ScreenToWorldPoint (new Vector3(pixelPos.x, pixelPos.y, transform.position.z));

        // The offset is added after conversion, so it is in world units rather than pixels.
        alignPosition = alignPosition + new Vector3(pixelOffset.x, pixelOffset.y, 0);
    }

    void Update()
    {
        transform.position = alignPosition;
    }

    /// <summary>
    /// Screen pixels start at the bottom-left; e.g. a 1920x1080 camera with TopCenter gives (960,
    /// 1080).
    /// </summary>
    private Vector2 pixelAlignment ()
	{
		switch (align)
		{
		case Alignment.TopLeft: 	return new Vector2 (0, 			myCamera.pixelHeight);
		case Alignment.MiddleLeft:	return new Vector2(0, 			myCamera.pixelHeight / 2f);
		case Alignment.BottomLeft:	return new Vector2(0, 			0);
		case Alignment.TopCenter:	return new Vector2(myCamera.pixelWidth / 2f, 	myCamera.pixelHeight);
		case Alignment.MiddleCenter:return new Vector2(myCamera.pixelWidth / 2f,	myCamera.pixelHeight / 2f);
		case Alignment.BottomCenter:return new Vector2(myCamera.pixelWidth / 2f, 	0);
		case Alignment.TopRight:	return new Vector2(myCamera.pixelWidth, 		myCamera.pixelHeight);
		case Alignment.MiddleRight:	return new Vector2(myCamera.pixelWidth, 		myCamera.pixelHeight / 2f);
		case Alignment.BottomRight:	return new Vector2(myCamera.pixelWidth, 		0);
			default: return Vector2.zero;
		}
	}
}
