/*
 * Gives the body one impulse at start, with the horizontal part scaled by a random factor from 0
 * to 1.
 */
using UnityEngine;

public class startWithForce : MonoBehaviour {
	public float forceX;
	public float forceY;
	Rigidbody2D myBody;
	
	// Use this for initialization
	void Start () {
		myBody = GetComponent<Rigidbody2D>();
		myBody.AddForce(new Vector2(forceX*Random.value,forceY),ForceMode2D.Impulse);
	}
}
