/*
 * Shows the banana count and opens this menu's animator through menuHandler, hiding the start menu
 * and blocking a start; close undoes both.
 */
using UnityEngine;
using UnityEngine.UI;

public class fruitBankMenu : MonoBehaviour
{
	public Text bananasText;

	Animator myAnim;

	void Start ()
	{
		myAnim = GetComponent<Animator>();
	}

	public void open()
	{
		bananasText.text = "" + GameData.getBananas();
		menuHandler.choose(myAnim);
		startMenuScript.hideStartMenu(true);
		startMenuScript.startPossible(false);
	}

	public void close()
	{
		menuHandler.closeAll();
		startMenuScript.hideStartMenu(false);
		startMenuScript.startPossible(true);
	}
}
