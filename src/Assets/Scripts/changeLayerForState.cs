/*
 * Each frame, puts this object on layerNumberToChange while Roy is in stateToChange. Otherwise it
 * restores the layer recorded at Start.
 */
using UnityEngine;

public class changeLayerForState : MonoBehaviour {
	public RoyState royStateController;
	public RoyState.State stateToChange;
	public int layerNumberToChange;

	int startingLayer;
	void Start () {
		startingLayer = gameObject.layer;
	}
	void Update () {
		if (royStateController.getCurrentState () == stateToChange) {
			gameObject.layer = layerNumberToChange;						
		} else {
			gameObject.layer = startingLayer;
		}
		
	}
}
