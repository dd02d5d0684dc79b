/*
 * Until Roy first collides with it, sets the object's layer every frame from Roy's vertical
 * velocity; after that collision it stays on layer 20 and the check stops.
 */
using UnityEngine;

public class jumpTrough : MonoBehaviour
{

    private Rigidbody2D royBody;

    private bool active;

    public float yVelocityLimit = 0.2f;

    void Start()
    {
        royBody = GameRules.roy().GetComponent<Rigidbody2D>();

        active = false;
    }

    void Update()
    {
        if (active || !royBody)
        {
            return;
        }

        // With the default limit 0.2, a velocity.y of 0.1 or any fall gives layer 20, while rising
        // at 3 gives layer 14.
        if (royBody.velocity.y <= yVelocityLimit)
        {
            this.gameObject.layer = 20;
        }
        else
        {
            this.gameObject.layer = 14;
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        GameObject other = coll.gameObject;

        bool isRoy = (other.CompareTag("FeetCollider")
                        || other.CompareTag("TopCollider")
                        || other.CompareTag("Player"));

        //only players
        if (isRoy && !active)
        {
            active = true;  //disable this script for not overload.

            this.gameObject.layer = 20; //nowall
        }
    }
}
