/*
 * Makes a body jump straight up every timeBetweenJumps seconds while it is resting, and plays a
 * jump sound or a chant sound depending on chanting.
 */
using UnityEngine;

public class MoveCrab : MonoBehaviour
{
    public float jumpForce;
    public float timeBetweenJumps = 3.0f;
    public bool chanting;
    float clock;
    Rigidbody2D myBody;

    void Awake()
    {
        myBody = GetComponent<Rigidbody2D>();
        clock = 0;
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed timestep, so clock counts
        // physics time.
        clock += Time.deltaTime;

        // Only an exact vertical speed of zero counts as resting, so a jump waits until the body
        // has settled after the timer runs out.
        bool onFloor = myBody.velocity.y == 0;

        if (clock > timeBetweenJumps && onFloor)
        {
            clock = 0;
            jump();

            if (!chanting)
            {
                badGuySoundControl.playFirebeingJumperSound(transform.position);
            }
            else
            {
                badGuySoundControl.playFirebeingChantSound(transform.position);
            }
        }
    }

    void jump()
    {
        // AddForce uses the default force mode, applied over one physics step.
        myBody.AddForce(new Vector2(0, jumpForce));
    }
}
