/*
 * Pause menu for the tutorial. The menu's active state acts as the pause flag, so toggleMenu
 * pauses time on opening and restores the base time scale on closing. The sound sprite is re-read
 * from SoundManager on each open and after each toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorialPause : MonoBehaviour {

    public GameObject pauseTutorialMenu;
    public Image soundBtn;
    public Sprite soundOn;
    public Sprite soundOff;


	public void toggleMenu()
    {
        if (pauseTutorialMenu.activeSelf)
        {
            TimeManager.backToBaseTimeScale();
            pauseTutorialMenu.SetActive(false);
        }
        else
        {
            TimeManager.goToPause();
            pauseTutorialMenu.SetActive(true);
            SetSoundBtnState();
        }
    }

    public void toggleSound()
    {
        SoundManager.toggleSound();
        SetSoundBtnState();
    }

    public void SetSoundBtnState()
    {
        if (SoundManager.isSoundEnabled())
            soundBtn.sprite = soundOn;
        else
            soundBtn.sprite = soundOff;
    }

    public void skipTutorial()
    {
        GameRules.setRepeatTutorial(false);
        GameRules.setOnTutorial(false);
        // Written before resetGame so the value is in PlayerPrefs when the game restarts.
        PlayerPrefs.SetInt("onTutorial", 1);
        GameRules.resetGame();
    }
	
}
