/*
 * A spring that launches the player once. When the player's feet enter it while the player is
 * alive, it records the use, plays its sound if there is one, fires its "on" animation, sets
 * gravity scale to 1 and sets velocity to a fixed forward speed plus jumpForce upward. reset only
 * re-arms it.
 */
using UnityEngine;

public class makeRoyJumpHigher : resetable
{
    public float jumpForce;

    AudioSource springAudio;
    Animator myAnim;
    Rigidbody2D royBody;

    bool jumped = false;

    void Start()
    {
        GameObject roy = GameRules.roy();
        royBody = roy.GetComponent<Rigidbody2D>();
        myAnim = GetComponent<Animator>();
        jumped = false;

        springAudio = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        bool collisionCondition = other.CompareTag("FeetCollider");
        if (collisionCondition && !jumped && !GameRules.royIsDead())
        {
            GameStats.springUsed();

            if (springAudio != null) {
                springAudio.Play();
            }            

            myAnim.SetTrigger("on");

            jumped = true;
            royBody.gravityScale = 1f;
            // Replaces both velocity parts, so the launch height does not depend on how fast the
            // player was falling; x equals 8.4 with a 0.02 s step.
            royBody.velocity = new Vector2(420 * Time.fixedDeltaTime, jumpForce);            
        }
    }

    public override void reset()
    {
        jumped = false;
    }
}
