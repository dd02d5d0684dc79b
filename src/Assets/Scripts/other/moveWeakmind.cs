/*
 * Every physics step, the body's horizontal velocity is set to xVelocity while its vertical
 * velocity is kept.
 */
using UnityEngine;

public class moveWeakmind : MonoBehaviour {
	Rigidbody2D myBody;
	public float xVelocity = -10.0f;
	// Use this for initialization
	void Start () {
		myBody = GetComponent<Rigidbody2D>();
	}
	
	void FixedUpdate () {
		myBody.velocity = new Vector2(xVelocity, myBody.velocity.y);
	}
}
