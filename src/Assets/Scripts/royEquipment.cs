/*
 * Applies and remembers the runner's cosmetic parts: mask, hat, shoes, backpack and skin. Each
 * part's look is an Animator trigger name stored in savedLook at the index of its enum value.
 * Start restores every part from GameData. Shoes and skin fall back to default triggers, and the
 * other parts are hidden. goBack replays the stored triggers.
 */
using UnityEngine;

public class royEquipment : MonoBehaviour {
	public GameObject mask;
	public GameObject hat;
	public GameObject backpack;
	private Animator royAnim;
	string[] savedLook;
	public enum EquipmentPart { MASK = 0, HAT = 1, SHOES = 2, BACKPACK = 3, SKIN = 4 };
	void Start () {
		royAnim = GetComponentInParent<Animator> ();
		int enumLength = System.Enum.GetNames (typeof(EquipmentPart)).Length;
		savedLook = new string[enumLength];
		checkLastLookOf (EquipmentPart.HAT);
		checkLastLookOf (EquipmentPart.MASK);
		checkLastLookOf (EquipmentPart.SHOES);
		checkLastLookOf (EquipmentPart.BACKPACK);
		checkLastLookOf (EquipmentPart.SKIN);
	}

	public void disable(EquipmentPart part) {
		string goBackState = string.Empty;
		switch(part) {
		case EquipmentPart.MASK: 
			goBackState = "mask-none";
			mask.SetActive (false);
			break;
		case EquipmentPart.HAT: 
			goBackState = "hat-none";
			hat.SetActive (false); 
			break;
		case EquipmentPart.SHOES: goBackState = "shoe-default"; break;
		// A hidden backpack records no trigger, and SKIN has no case here, so neither changes
		// savedLook.
		case EquipmentPart.BACKPACK: backpack.SetActive (false); break;
		}
		if (goBackState != string.Empty) {
			royAnim.SetTrigger (goBackState);
			savedLook [(int)part] = goBackState;
		}
	}

	private void checkLastLookOf(EquipmentPart part) {
		string lastState = GameData.getLastLookOf (part);
		if ( lastState != null && lastState != string.Empty) {
			enablePartInState (part, lastState);
		} else if (part == EquipmentPart.SHOES) {
			enablePartInState (part, "shoe-default");					
		} else if ( part == EquipmentPart.SKIN) {
			enablePartInState (part, "skin-default");
		} else {
			disable (part);
		}
	}

	public void enablePartInState(EquipmentPart part, string state) {
		savedLook [(int)part] = state;
		enableSprite (part, state);
	}

	public void enableSprite(EquipmentPart part, string state) {
		royAnim.SetTrigger (state);
		switch(part) {
		case EquipmentPart.MASK: mask.SetActive (true); break;
		case EquipmentPart.HAT: hat.SetActive (true); break;
		case EquipmentPart.SHOES: break;
		case EquipmentPart.BACKPACK: backpack.SetActive (true); break;
		}		
	}
	/// <summary>
	/// Null entries are skipped. A part that never recorded a trigger, such as a hidden backpack,
	/// is left as it is.
	/// </summary>
	public void goBack() {
		foreach (string state in savedLook) {
			if (state != null)
				royAnim.SetTrigger (state);
		}
	}
	/// <summary>
	/// Returns "hat-none" when the hat is hidden.
	/// </summary>
	public string actualHat() {
		return savedLook [(int)EquipmentPart.HAT];
	}
}
