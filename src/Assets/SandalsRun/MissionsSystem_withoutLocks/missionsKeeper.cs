using UnityEngine;

using UnityEngine.UI; //for having access to Image, in order to change they in the mission's icons.

//Class that keeps the textField and sprites of all new missions for this play session.
//PAY ATTENTION TO THE HIERARCHY IN THE EDITOR
public class missionsKeeper : MonoBehaviour {

    public Animator missionAnim; //make some animation when accomplished

	public missionText[] missionsText;	//array of textFields, PAY ATENTION TO THE ORDER and assign it in the inspector
	public Image[] missionsImages; 		//array of the mission's sprites. MAKE THE SAME ORDER OF TEXT.


    private bool started;

    void Awake()
    {
        // Registered in Awake so GameMissionsKeeper already holds this keeper when Start below
        // asks it for the current missions.
        GameMissionsKeeper.startClass(this);
    }

	void Start () 
    {
        started = false;

		// Both arrays are read by the same slot index as missionsText and missionsImages, so each
		// needs at least missionsText.Length entries.
		string[] textStrings = GameMissionsKeeper.textForCurrentMissions();
		Sprite[] sprites = GameMissionsKeeper.spriteForCurrentMissions();
		

        //update all mission's button with correct text and sprite
		
		for (int i = 0; i < missionsText.Length; i ++) 
        {
			missionText aText = missionsText[i];
			Image anImage = missionsImages[i];
			
            aText.changeText(textStrings[i]);

			anImage.sprite = sprites[i];
		}

	}


    void Update()
    {
        //verify the missions on tern
        if (started)
        {
            GameMissionsKeeper.checkCurrentMissions();
        }
    }

    //caled when the game starts. the missions cannot be accomplished before the game starts.
    public void gameStarted()
    {
        // Until this runs, Update skips mission checks, so nothing can complete before the game
        // starts.
        started = true;

        //show all missions!
        missionAnim.SetTrigger("showAll");
    }

    //called by the game missionKeeper when a mission is accomplished.
	public void missionAccomplished(string text)
    {
		// The loop does not stop at the first match, so every slot whose text matches fires its
		// trigger.
		for (int i = 0; i < missionsText.Length; i ++) 
        {
			
			missionText theText = missionsText[i];
			
			if(theText.isItMe(text))
            { //found!
			    
				//order on the sequent of mission anim's parameters

                switch (i)
                {
                    // The slot index picks the trigger: 0 fires "one", 1 fires "two", 2 fires
                    // "three". Any slot past 2 fires nothing.
                    case 0:
                        missionAnim.SetTrigger("one");
                        break;
                    case 1:
                        missionAnim.SetTrigger("two");
                        break;
                    case 2:
                        missionAnim.SetTrigger("three");
                        break;
                }
                
			}
		}
	}
	
}
