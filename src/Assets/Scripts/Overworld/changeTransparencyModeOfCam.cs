/*
 * Makes this camera sort transparent objects orthographically; this is set once in Awake.
 */
using UnityEngine;

public class changeTransparencyModeOfCam : MonoBehaviour {
	private Camera camera;

	void Awake () {
		camera = GetComponent<Camera>();
		camera.transparencySortMode = TransparencySortMode.Orthographic;
	}	
}
