/*
 * Exposes one inspector flag, deactivate; Start and Update contain no code.
 */
using UnityEngine;

public class deactivateSoundOnEditor : MonoBehaviour {
	public bool deactivate;
	
	void Start() {}
	
	void Update() {
	}
}
