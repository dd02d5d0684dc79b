/*
 * Shows the active missions on screen with a text and a bar each, plus the last run's distance and
 * fruit count. A static instance set in Awake lets updateTexts be called without a reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class missionProgress : MonoBehaviour {

	public Text distanceRan;
	public Text fruitCollected;
	public Text[] myTexts;
	public GameObject[] bars;
	GameMission[] currentMissions;
	static missionProgress instance;
	
	void Awake()
	{
		instance = this;
	}
	
	public static void updateTexts()
	{
		instance.currentMissions = GameMissionsKeeper.currentMissions();
		// The loop runs over myTexts, so bars needs at least as many entries. currentMissions
		// always has 3.
		for(int i =0;i<instance.myTexts.Length;i++)
		{
			instance.myTexts[i].text = instance.currentMissions[i].missionText();
			// A full bar is 0.18 wide on x; half progress gives 0.09.
			float current = 0.18f*instance.currentMissions[i].percentageCompleted();
			instance.bars[i].transform.localScale = new Vector3(current,0.2f,0.2f);
		}
		instance.distanceRan.text = string.Empty + Mathf.Round(GameStats.lastDistanceRan())+ " Mts.";
		instance.fruitCollected.text = string.Empty + GameStats.numberOfFruitsEated();

	}
}
