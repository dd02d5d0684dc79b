/*
 * Shows GameData.serial.debugText in this Text every frame until logInConsole is called; after
 * that, the logged message stays on screen. logInConsole needs Start to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Debugging : MonoBehaviour
{			
	Text myText;
	bool debuggingSomething;

	static Debugging instance;

	void Start ()
    {
		instance = this;
		myText = GetComponent<Text>();
	}

	void Update ()
    {
		if(!debuggingSomething) {
			myText.text = GameData.serial.debugText;
		}
	}

	public static void logInConsole(string text) {
		instance.debuggingSomething = true;
		instance.myText.text = text;
	}

}
