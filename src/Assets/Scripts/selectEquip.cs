/*
 * UI toggle for one equipment part. It is locked unless the current mission level reaches
 * levelNeeded. Each touch alternately enables the part in the "messi" state and disables it,
 * updating the label's text and colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class selectEquip : MonoBehaviour {
	public royEquipment.EquipmentPart partToSelect;
	public royEquipment royEquip;
	public string partString;
	public Text myText;
	public Text lockedText;
	public int levelNeeded;
	
	private Button myButton;
	private bool selected;
	private bool locked;

	void Start () {
		myButton = GetComponent<Button> ();
		myText.text = partString + " DISABLED";
		myText.color = Color.red;		
		lockedText.text = "LEVEL " + levelNeeded;
		// Reaching exactly levelNeeded unlocks. The check runs only once, at Start.
		locked = GameMissionsKeeper.currentLevel () < levelNeeded;		
		lockedText.enabled = locked;
		if ( locked ) {
			myButton.enabled = false;
		}
	}
	
	public void touch() {
		if (locked) {
			return;
		}
		// selected starts false, so the first touch enables the part.
		if (!selected) {
			royEquip.enablePartInState(partToSelect, "messi");
			myText.text = partString + " ENABLED!";
			myText.color = Color.green;
		} else {
			royEquip.disable (partToSelect);
			myText.text = partString + " DISABLED";
			myText.color = Color.red;
		}
		selected = !selected;
	}
	
}
