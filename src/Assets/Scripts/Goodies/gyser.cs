/*
 * A geyser spring that launches the player once. When the player's feet enter it while the player
 * is alive, it records the use, plays its sound if there is one, shows particles, sets gravity
 * scale to 1 and replaces the velocity with a fixed forward speed and jumpForce upward. reset
 * re-arms it and hides the particles.
 */
using UnityEngine;

public class gyser : resetable
{
    public float jumpForce;
    public GameObject particles;

    AudioSource springAudio;
    Rigidbody2D royBody;

    bool jumped = false;

    // Use this for initialization
    void Start()
    {
        GameObject roy = GameRules.roy();
        royBody = roy.GetComponent<Rigidbody2D>();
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

            particles.SetActive(true);

            jumped = true;
            royBody.gravityScale = 1f;
            // The x speed is 420 times fixedDeltaTime, which is 8.4 with a 0.02 s step. The y
            // velocity is replaced rather than added to, so falling speed never weakens the
            // launch.
            royBody.velocity = new Vector2(420 * Time.fixedDeltaTime, jumpForce);            
        }
    }

    public override void reset()
    {
        jumped = false;
        particles.SetActive(false);
    }
}
