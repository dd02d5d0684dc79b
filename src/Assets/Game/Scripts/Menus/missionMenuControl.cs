/*
 * Shows the player's current missions, each with a text, an image, a progress bar and a check
 * mark. The panel opens in one of two ways: from the end screen, where its background button is
 * disabled, or through toggleMissions. toggleMissions either goes through the shared menuHandler
 * and start menu, or drives this animator directly. updateTexts refreshes every row from
 * GameMissionsKeeper and skips the refresh when missions are not loaded yet.
 */
using UnityEngine;
using UnityEngine.UI;

public class missionMenuControl : MonoBehaviour
{
    public GameObject missionBg;

    public GameObject[] bars;
    public Text[] myTexts;
    public Image[] myImages;
    public GameObject[] checks;

    Animator myAnim;
    bool missionsOpened;

    void Start()
    {
        myAnim = GetComponent<Animator>();
        missionsOpened = false;
        missionBg.SetActive(missionsOpened);
        updateTexts();
    }

    public void showMissionsAtEnd()
    {
        updateTexts();
        myAnim.SetTrigger("showAtEnd");
        missionBg.SetActive(true);
        // Disabling the background Button stops a tap on the background from closing the panel
        // while it is shown at the end of a run.
        missionBg.GetComponent<Button>().enabled = false;
    }

    public void hideMissionsAtEnd()
    {
        missionBg.SetActive(false);
    }

    public void toggleMissions(bool useMenuHandler)
    {
        missionsOpened = !missionsOpened;

        if (missionsOpened)
        {
            updateTexts();

            // With the menu handler, opening also closes any other handled menu and hides and
            // blocks the start menu; without it, only this animator changes.
            if (useMenuHandler)
            {
                menuHandler.choose(myAnim);
                startMenuScript.hideStartMenu(true);
                startMenuScript.startPossible(false);
            }
            else
            {
                myAnim.SetBool("on", true);
            }
        }
        else
        {
            if (useMenuHandler)
            {
                menuHandler.closeAll();
                startMenuScript.hideStartMenu(false);
                startMenuScript.startPossible(true);
            }
            else
            {
                myAnim.SetBool("on", false);
            }
        }

        missionBg.SetActive(missionsOpened);

        if (!useMenuHandler)
        {
            // The background button is disabled here only on the direct-animator path.
            missionBg.GetComponent<Button>().enabled = false;
        }
    }

    public void updateTexts()
    {
        GameMission[] currents = GameMissionsKeeper.currentMissions();

        if (currents == null)
        {
            Debug.Log("missions not loaded");
            return;
        }
       
        // The loop count comes from myTexts, so currents, myImages, bars and checks must each have
        // at least that many entries.
        for (int i = 0; i < myTexts.Length; i++)
        {
            myTexts[i].text = currents[i].missionText();
            myImages[i].sprite = currents[i].endMissionSprite();

            float passedMission = currents[i].percentageCompleted();
            // The returned value becomes the bar's x scale directly: 0.5 gives a half-width bar,
            // and a scale of 1 is a full bar.
            bars[i].transform.localScale = new Vector3(passedMission, 1, 1);

            checks[i].SetActive(currents[i].completed());
        }
    }
}
