/*
 * Sets up the start screen and hands control over to play. Start decides which menus to show based
 * on the tutorial and replay flags and stores a static instance for the static helpers.
 * startPlaying starts the game, gives the camera to the follow and zoom scripts, hides the main
 * menu and destroys the other start menus, starts roy and music, and begins missions unless a
 * tutorial is running. In that case tutorialEnded does it later.
 */
using UnityEngine;

public class startMenuScript : MonoBehaviour
{
    public roySystemsInterface royInterface;
    public GameObject mainMenu;
    public GameObject missionMenu;
    public GameObject settingsMenu;
    public GameObject equipmentMenu;
    public GameObject endMenu;
    public GameObject pauseButton;
    public GameObject tutorialPauseButton;
    public GameObject pauseMenu;
    public GameObject fruitBank;
    public GameObject scoreMenu;
    public Animator camRigAnim;
    public followRoy followRoyScript;
    public cameraZoom camZoomScript;
    public spawnerHandler spawners;
    public missionsKeeper aMissionKeeper;
    public touchRoy royToucher;

    /// <summary>
    /// Assigned in Start; until then the static methods below return without doing anything.
    /// </summary>
    static startMenuScript instance;
    Animator mainMenuAnimator;
    bool startsAutomatically;

    void Awake()
    {
        // On a replay the camera rig animation is switched off in Awake, before any Start runs.
        if (GameRules.wantsToPlayAgain())
        {
            camRigAnim.enabled = false;
        }
    }

    void Start ()
    {
        instance = this;
        startsAutomatically = true;

        // The full menu set is shown only when there is no tutorial and no replay request.
        bool activate = !GameRules.activeTutorial() && !GameRules.wantsToPlayAgain();

        if (activate)
        {
            mainMenu.SetActive(true);
            settingsMenu.SetActive(true);
            equipmentMenu.SetActive(true);
            fruitBank.SetActive(true);
            scoreMenu.SetActive(true);
            tutorialPauseButton.SetActive(false);
        }
        else if(GameRules.activeTutorial())
        {
            tutorialPauseButton.SetActive(true);
        }

        pauseButton.SetActive(false);
        pauseMenu.SetActive(true);
        
        mainMenuAnimator = mainMenu.GetComponent<Animator>();
        endMenu.SetActive(true);
        missionMenu.SetActive(true);

        if (activate)
        {
            mainMenuAnimator.SetBool("on", true);
        }
    }

    public void showStartMenu()
    {
        // Touch-to-start is allowed here only if no menu has called startPossible yet.
        if (startsAutomatically)
        {
            royToucher.gameStartPossible(true);
        }
    }

    void enableRoyTouch()
    {
        royToucher.enableRoyTouch();
    }

    public void startPlaying()
    {
        GameRules.startGame();
        limitFrameRate.changeFramerateTo(limitFrameRate.FPS.FULL);

        // Roy touch input is switched on half a second after play starts.
        Invoke("enableRoyTouch", 0.5f);

        camRigAnim.enabled = false;
        followRoyScript.enabled = true;
        camZoomScript.enabled = true;

        mainMenuAnimator.SetBool("on", false);
        // The main menu object is disabled two seconds later, after the animator has been set to
        // off.
        Invoke("disableMainMenu", 2);
        missionMenu.SetActive(false);
        settingsMenu.SetActive(false);
        equipmentMenu.SetActive(false);
        fruitBank.SetActive(false);
        scoreMenu.SetActive(false);

        Destroy(settingsMenu);
        Destroy(equipmentMenu);

        Destroy(fruitBank);
        Destroy(scoreMenu);
        GameResourceLoader.UnloadUnusedAssets();
   
        royInterface.startRoy();
        spawners.activateMusic();

        // During the tutorial, the pause button and mission tracking wait until tutorialEnded is
        // called.
        if (!GameRules.activeTutorial())
        {
            pauseButton.SetActive(true);
            aMissionKeeper.gameStarted();
        }
    }

    public void tutorialEnded()
    {
        pauseButton.SetActive(true);
        tutorialPauseButton.SetActive(false);
        aMissionKeeper.gameStarted();
    }

    void disableMainMenu()
    {
        mainMenu.SetActive(false);
    }

    public static void hideStartMenu(bool hide)
    {
        if (instance == null)
        {
            return;
        }

        instance.mainMenuAnimator.SetBool("on", !hide);
    }

    public static void startPossible(bool can)
    {
        if (instance == null)
        {
            return;
        }

        // Once any menu calls this, showStartMenu no longer turns on touch-to-start.
        instance.startsAutomatically = false;
        instance.royToucher.gameStartPossible(can);
    }

    public static void royDied()
    {
        if (instance == null)
        {
            return;
        }

        instance.pauseButton.SetActive(false);
    }
}
