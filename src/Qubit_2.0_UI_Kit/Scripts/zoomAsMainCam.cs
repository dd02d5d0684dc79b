using UnityEngine;

public class zoomAsMainCam : MonoBehaviour {

    private Camera myCam;
	// Use this for initialization
	void Awake () {
        myCam = GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
        myCam.orthographicSize = Camera.main.orthographicSize;
	}
}
