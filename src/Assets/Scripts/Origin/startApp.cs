/*
 * Registers roy and switches TimeManager back to Unity time, then shows the start menu after the
 * intro delay. Tutorials and replays start playing at once; otherwise the frame rate drops to LOW.
 */
using UnityEngine;

public class startApp : MonoBehaviour {

    public startMenuScript startMenu;
    public Animator camRigAnim;
    public AnimationClip startClipAlt;
    public GameObject roy;
	// Use this for initialization
	void Start () {
        GameRules.setRoy(roy);
        TimeManager.backToUnity();
        float time = 4.3f;
        if (GameRules.wantsToPlayAgain())
            time = startClipAlt.length;
        // Invoke finds endIntro by its name string, so renaming the method breaks this call.
        Invoke("endIntro", time);
	}

    private void endIntro()
    {
        startMenu.showStartMenu();
        if(GameRules.activeTutorial() || GameRules.wantsToPlayAgain())
            startMenu.startPlaying();
        else
        {
            limitFrameRate.changeFramerateTo(limitFrameRate.FPS.LOW);
        }
    }
}
