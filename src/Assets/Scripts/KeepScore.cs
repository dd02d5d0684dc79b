/*
 * Tracks the player's bananas and forward distance, refreshing scoreText every physics step.
 * givePoints adds to both the stored banana total and this run's score. Once the player is dead or
 * gone, or a tutorial is active, FixedUpdate saves the run's points and stats a single time.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeepScore : MonoBehaviour {

    public float unitPerMeter;
    public Text scoreText;

    public appear scoreAppear;

    private bool setScore;
    private float clock;
    private int score;
    private int currentScore;

    private float lastX;
    private Transform playerTransform;

    void Start() {
        score = GameData.getBananas();
        lastX = 0;
        playerTransform = GameRules.roy().transform;
        scoreText.text = "" + score;
        currentScore = 0;
        GameStats.setCurrentScore(currentScore);
    }

    void FixedUpdate() {
        if (GameRules.royIsDead() || !playerTransform || GameRules.activeTutorial()) {
            // setScore is never reset, so the save happens at most once for this component.
            if (!setScore) {
                setScore = true;
                GameData.setPoints("ROY", currentScore);
                GameStats.updateData();
                GameData.Save();
            }
            return;
        }

        score = GameData.getBananas();
        scoreText.text = "" + score;

        // Progress counts only after moving more than unitPerMeter past lastX; with unitPerMeter 2
        // and x 2.5, lastX becomes 2.5 and n is 1.25.
        if (playerTransform.position.x > lastX + unitPerMeter) {
            lastX = playerTransform.position.x;
            float n = lastX / unitPerMeter;
            if (n > GameStats.getMaxDistanceRun()) {
                GameData.setMaxDistance(n);
                GameStats.updateData();
            }
            GameStats.setLastDistanceRan(lastX);
        }
    }

    public void givePoints(int points) {
        if (GameRules.activeTutorial())
            return;

        score += points;
        // score follows the saved banana total, while currentScore counts only points from this
        // run.
        currentScore += points;
        GameStats.setCurrentScore(currentScore);
        GameData.setBananas(score);
        scoreAppear.hasToAppear();
    }
}
