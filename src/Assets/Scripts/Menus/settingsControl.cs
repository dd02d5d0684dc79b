/*
 * Runs the settings panel. toggleSettings opens or closes it through menuHandler and hides or
 * restores the start menu and its ability to start. The sound button sprite is refreshed to match
 * SoundManager when the panel opens and after each sound toggle. It also opens credits, sets up a
 * tutorial replay and opens external links.
 */
using UnityEngine;
using UnityEngine.UI;

public class settingsControl : MonoBehaviour {

    public GameObject settingsBg;
    public GameObject credits;
    public Image soundBtn;
    public Sprite soundOn;
    public Sprite soundOff;
    Animator myAnim;
    bool settingsOpened;
    bool soundEnabled;


    // Use this for initialization
    void Start()
    {
        myAnim = GetComponent<Animator>();
        settingsOpened = false;
        settingsBg.SetActive(settingsOpened);
    }

    public void toggleSettings()
    {
        settingsOpened = !settingsOpened;

        if (settingsOpened)
        {
            menuHandler.choose(myAnim);
            startMenuScript.hideStartMenu(true);
            startMenuScript.startPossible(false);
            // The sound icon is refreshed on opening, in case sound was toggled from elsewhere.
            SetSoundBtnState();
        }
        else
        {
            menuHandler.closeAll();
            startMenuScript.hideStartMenu(false);
            startMenuScript.startPossible(true);
        }

        settingsBg.SetActive(settingsOpened);
    }

    public void toggleSound()
    {
        SoundManager.toggleSound();
        // Runs after the toggle so the icon shows the new state.
        SetSoundBtnState();
    }

    public void restartTutorial()
    {
        // The repeat flag is set before the game reset so the restarted game can see it.
        GameRules.setRepeatTutorial(true);
        GameRules.resetGame();
    }

    public void openCredits()
    {
        credits.SetActive(true);
    }

    public void closeCredits()
    {
        credits.SetActive(false);
    }

    public void SetSoundBtnState()
    {
        if(SoundManager.isSoundEnabled())
        {
            soundBtn.sprite = soundOn;
        }
        else
        {
            soundBtn.sprite = soundOff;
        }
    }

    public void OpenURL(string myURL)
    {
        Application.OpenURL(myURL);
    }
}
