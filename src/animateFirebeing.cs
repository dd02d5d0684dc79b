/*
 * Plays the "laugh" animator trigger when one of roy's three tagged colliders enters this trigger.
 */
using UnityEngine;

public class animateFirebeing : MonoBehaviour {

    Animator myAnim;

	// Use this for initialization
	void Start () {
        myAnim = GetComponent<Animator>();
	}
	

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("FeetCollider") || other.CompareTag("TopCollider") || other.CompareTag("Player"))
        {
            myAnim.SetTrigger("laugh");
        }
    }
}
