/*
 * Runs the end-of-run screen. showEndMenu lowers the frame rate, fills in the fruit, distance and
 * score texts and opens the missions panel. After 2.5 seconds, showEnd grants a prize if missions
 * leveled up, may switch the message to a high-score notice, hides the missions and turns the menu
 * animator on. resetIt revives roy, can request an instant replay, and reloads the scene through
 * the reset component.
 */
using UnityEngine;
using UnityEngine.UI;

public class endMenuScript : MonoBehaviour
{
    public GameObject pauseButton;
    public GameObject missionMenu;
    public GameObject treasure;
    public shake camShake;
    public Text fruit;
    public Text distance;
    public Text score;
    public Text message;

    Animator myAnim;
    reset reset;
    bool leveledUp;

    void Start()
    {
        leveledUp = false;
        myAnim = GetComponent<Animator>();
        reset = GetComponent<reset>();
    }

    public void showEndMenu()
    {
        limitFrameRate.changeFramerateTo(limitFrameRate.FPS.LOW);
        treasure.SetActive(true);
        showMissions();
        fruit.text = "" + GameStats.numberOfFruitsEated();
        distance.text = "" + Mathf.Round(GameStats.lastDistanceRan()) + " MTS.";
        score.text = "" + GameStats.lastScore();
        message.text = "Well done!";
        pauseButton.SetActive(false);
    }

    void showEnd()
    {
        if (leveledUp)
        {
            leveledUp = false;
            RewardsKeeper.winRandomPrize();
        }

        // The comparison is <=, so a score equal to the stored top score also shows the high-score
        // message.
        if (GameData.getTopScore() <= GameStats.lastScore())
        {
            message.text = "NEW HIGH SCORE!";
        }

        missionMenu.GetComponent<missionMenuControl>().hideMissionsAtEnd();
        myAnim.SetBool("on", true);
    }

    void showMissions()
    {
        missionMenu.SetActive(true);
        missionMenu.GetComponent<missionMenuControl>().showMissionsAtEnd();

        // The level-up is recorded in leveledUp so that the delayed showEnd can award the prize.
        if (GameMissionsKeeper.checkLeveledUp())
        {
            GameMissionsKeeper.completedCurrentMissions();
            leveledUp = true;
        }

        // Invoke finds showEnd by its string name, so renaming that method would silently stop the
        // delayed call.
        Invoke("showEnd", 2.5f);
    }

    public void resetIt(bool instantPlay)
    {
        myAnim.SetBool("on", false);
        pauseButton.SetActive(true);
        GameRules.reviveRoy();

        if (instantPlay)
        {
            GameRules.setPlayAgain(true);
        }

        reset.resetScene();
    }
}
