/*
 * Times the forward-jump move. TryToForwardJump starts it, with sound, animation flag and stat, if
 * none is running. FixedUpdate ends it once the player is grounded and forwardJumpTime has passed,
 * returning the state to running. With adjustBySpeed, the duration shrinks as game speed rises.
 */
using UnityEngine;

public class ForwardJumpSystem : MonoBehaviour
{
    public bool adjustBySpeed = false;
    public float forwardJumpTime;
    public GroundCheckSystem royGroundCheck = null;
    public GameSpeedSystem speedSystem = null;

    Animator anim = null;    
    bool forwardJumping = false;

    Rigidbody2D myBody = null;

    float forwardJumpClock = 0.0f;
    RoyState royState = null;

    float lastSpeed = 0;
    float originalForwardJumpTime = 0.0f;

    void Awake ()
    {
        anim = GetComponentInParent<Animator>();        
        forwardJumping = false;        
        myBody = GetComponentInParent<Rigidbody2D>();
        royState = GetComponent<RoyState>();

        lastSpeed = speedSystem.getRawActualSpeed();
        originalForwardJumpTime = forwardJumpTime;
    }

    // Update is called once per frame
    void FixedUpdate ()
    {
        if(adjustBySpeed && lastSpeed != speedSystem.getRawActualSpeed())
        {
            lastSpeed = speedSystem.getRawActualSpeed();
            // The configured time is divided by the game speed: 1.2 s at speed 2 becomes 0.6 s. It
            // is recomputed only when the speed changes.
            forwardJumpTime = originalForwardJumpTime / lastSpeed;
        }

        forwardJumpClock += Time.fixedDeltaTime;
        // Requiring the elapsed time as well as ground contact keeps a forward jump started while
        // grounded from ending on the next physics step.
        if (royGroundCheck.isGrounded() && forwardJumpClock > forwardJumpTime && forwardJumping)
        {
            forwardJumpClock = 0;
            forwardJumping = false;
            royState.backToRunningFrom(RoyState.State.FORWARDJUMP);
            anim.SetBool("forwardJump", false);
        }
    }

    public void TryToForwardJump()
    {
        if (!forwardJumping)
        {
            forwardJumpClock = 0.0f;
            soundControl.playForwardJump();
            forwardJumping = true;
            anim.SetBool("forwardJump", true);
            GameStats.forwardJumped();
        }
    }
}
