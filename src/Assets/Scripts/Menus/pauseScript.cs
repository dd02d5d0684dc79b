/*
 * Pauses and resumes the game from a single button. It swaps the button sprite, raises or lowers
 * the frame rate, plays or clears the background particles and shows or hides the pause menu and
 * score. The new paused state is then passed to GameRules. Start hides the menu, so the game
 * begins unpaused at full frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class pauseScript : MonoBehaviour {

    public ParticleSystem pauseBg;
    public Image buttonImage;
    public Sprite playTexture;
    public Sprite pauseTexture;
    public appear score;

    bool paused;
    reset resetScript;

    public Animator pauseMenuAnim;

	void Start ()
    {
        resetScript = GetComponent<reset>();
        showMenu(false);
	}
	
    void showMenu(bool show)
    {
        if (!show)
        {
            score.goAway();
            limitFrameRate.changeFramerateTo(limitFrameRate.FPS.FULL);
            buttonImage.sprite = pauseTexture;
            pauseBg.Stop();
            pauseBg.Clear();
            pauseMenuAnim.SetBool("on", false);
        }
        else
        {
            limitFrameRate.changeFramerateTo(limitFrameRate.FPS.LOW);
            // Mission progress is refreshed when the menu opens, so it shows the current run.
            missionProgress.updateTexts();
            pauseMenuAnim.SetBool("on", true);
            buttonImage.sprite = playTexture;
            // Clearing before Play restarts the background particles from empty.
            pauseBg.Clear();
            pauseBg.Play();
            score.appearStayDown(true);
        }
    }

    public void pause()
    {
        if(!paused)
        {
            paused = true;
            showMenu(true);
        }
        else
        {
            paused = false;
            showMenu(false);
        }

        // GameRules is told the new state only after the menu has been updated.
        GameRules.setPauseGame(paused);
    }

    public void toggleSound()
    {
        SoundManager.toggleSound();
    }

    public void resetIt(bool instantPlay)
    {
        // The replay request is set before the scene reset, so the next scene can read it.
        if (instantPlay)
        {
            GameRules.setPlayAgain(true);
        }

        resetScript.resetScene();
    }
}
