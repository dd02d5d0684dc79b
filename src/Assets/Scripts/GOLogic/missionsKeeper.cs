/*
 * Scene component that starts GameMissionsKeeper on Awake and shows each accomplished mission's
 * text as a banner that fades out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class missionsKeeper : MonoBehaviour {
	bool one_time;
	public Text screenText;
	
	void Awake () {
		if(!one_time)
		{
			GameMissionsKeeper.startClass(this);
			one_time = true;
		}
	}
	
	public void missionAccomplished(string missionText)
	{
		// Stopping the running fade lets a new banner restart at full white.
		StopAllCoroutines();
		screenText.text = missionText;
		StartCoroutine("lerpColorToWhiteFromClear");
	}
	
	IEnumerator lerpColorToWhiteFromClear()
	{
		screenText.color = Color.white;
		float timeLerping = 1.0f;
		Color toColor = new Color(1.0f,1.0f,1.0f,0.0f);
		// The fade runs 100 steps, each waiting at least 0.01 s. Each step moves only 1% toward
		// transparent, so alpha ends near 0.99^100, about 0.37, not fully clear.
		while(timeLerping>0)
		{
			screenText.color = Color.Lerp(screenText.color,toColor,0.01f);
			timeLerping -= 0.01f;
			yield return new WaitForSeconds(0.01f);
		}
	}
}
