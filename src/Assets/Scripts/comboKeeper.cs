/*
 * Times the current perfect run, shows a bonus message at each new multiple of secondsForBonus,
 * and stores any new best time in the game data. Counting only happens while the game runs
 * unpaused outside the tutorial.
 */
using UnityEngine;

public class comboKeeper : MonoBehaviour {
	public writeBonus bonus;
	public float secondsForBonus = 10;

	bool running;
	float nextBonus;

	void Update() {
		bool runOn = GameRules.gameStarted () && !GameRules.royIsDead () && !GameRules.paused () && !GameRules.activeTutorial ();
		if (!runOn) {
			running = false;
			return;
		}
		if (!running) {
			running = true;
			GameStats.startPerfectRunTimer ();
			nextBonusAfter (GameStats.timePerfectRunning ());
		}
		GameStats.checkPerfectRun ();
		keepBestRun ();
		float perfectTime = GameStats.timePerfectRunning ();
		if (perfectTime >= nextBonus) {
			bonus.writeNewScore ("PERFECT RUN " + Mathf.Floor (perfectTime) + " SECONDS!", writeBonus.BonusType.PERFECTRUN);
			nextBonusAfter (perfectTime);
		}
	}
	public void royTripped() {
		GameStats.checkPerfectRun ();
		keepBestRun ();
		GameStats.restartPerfectRun ();
		nextBonusAfter (GameStats.timePerfectRunning ());
	}
	void keepBestRun() {
		float perfectTime = GameStats.timePerfectRunning ();
		if (perfectTime > GameStats.getMaxPerfectRunDistance ()) {
			GameData.setMaxPerfectRunDistance (perfectTime);
			GameStats.updateData ();
		}
	}
	void nextBonusAfter(float time) {
		// With secondsForBonus 10, a time of 23.4 gives (2 + 1) × 10 = 30. A time of exactly 20
		// also gives 30, so a bonus never fires twice at its own mark.
		nextBonus = (Mathf.Floor (time / secondsForBonus) + 1) * secondsForBonus;
	}
}
