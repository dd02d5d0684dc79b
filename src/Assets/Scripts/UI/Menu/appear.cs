/*
 * Slides a UI panel between outPos and inPos. appearStayDown and hasToAppear bring it in, and
 * unless stayDown is set, it goes back out once the entry lerp finishes. goAway sends it out.
 * extras is cleared whenever the panel is not moving.
 */
using UnityEngine;
using UnityEngine.UI;

public class appear : MonoBehaviour
{
	public Vector3 outPos;
	public Vector3 inPos;
	public float lerpStep = 0.02f;
	public Text extras;

	RectTransform myTransform;
	Vector3 nextPos;
	bool moveScore;
	bool stayDown;
	bool wasPaused;
	float lerpTimer;

	void Start ()
    {
		myTransform = GetComponent<RectTransform>();
		myTransform.anchoredPosition = outPos;
		nextPos = inPos;
		moveScore = false;
		extras.text = string.Empty;
	}
	
	void Update()
    {	
		if(moveScore) {
			lerpTimer += lerpStep;
			if(lerpTimer >= 1)
            {
                if(nextPos != outPos && !stayDown)
                {
                    goOut();
					
				} else {
					moveScore = false;
				}
			}
			// Each lerp starts from the current position, and lerpTimer grows by lerpStep every
			// frame. With a step of 0.02, a move finishes in 50 frames.
			myTransform.anchoredPosition = Vector3.Lerp(myTransform.anchoredPosition, nextPos, lerpTimer);
		} else {
			extras.text = string.Empty;
		}
	}

	void goOut() {
		moveScore = true;
		nextPos = outPos;
		lerpTimer = 0;
	}

	public void appearStayDown(bool stay)
    {
		stayDown = stay;
		moveScore = true;
		nextPos = inPos;
		lerpTimer = 0;
	}

	public void hasToAppear() {
		appearStayDown(false);
	}

	public void goAway() {
		stayDown = false;
		lerpTimer = 1;
		goOut();
	}
}
