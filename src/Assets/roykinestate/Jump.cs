/*
 * Ground jump and power-up double jump. TryToJump applies an upward impulse when grounded and not
 * already jumping, and FixedUpdate ends the jump on landing. tryToDoubleJump, allowed between
 * enableSuperJump and disableSuperJump, gives one extra impulse in the air and is reported back to
 * the caller through its return value.
 */
using UnityEngine;

public class Jump : MonoBehaviour
{
    public float jumpForce;    
    public GroundCheckSystem royGroundCheck;

    // components
    RoyState royState = null;
    Rigidbody2D myBody = null;
    controlAnimationParameters animationControl = null;
    roySystemsInterface royInterface = null;
    Animator anim = null;

    float jumpTimer = 0.0f;

    float originalJumpForce = 0.0f;
    bool jumped = false;

    bool canDoubleJump = false;
    bool doubleJumped = false;

    void Awake ()
	{
        animationControl = GetComponentInParent<controlAnimationParameters>();
        myBody = GetComponentInParent<Rigidbody2D>();
        anim = GetComponentInParent<Animator>();
        royInterface = GetComponentInParent<roySystemsInterface>();
        jumped = false;
        jumpTimer = 0;
        royState = GetComponent<RoyState>();

        originalJumpForce = jumpForce;
    }

    private void FixedUpdate()
    {
        jumpTimer += Time.fixedDeltaTime;
        // The 0.2 s wait keeps the ground contact at take-off from ending the jump at once;
        // landing also clears doubleJumped.
        if(royGroundCheck.isGrounded() && jumpTimer > 0.2f && jumped)
        {
            jumpTimer = 0;
            jumped = false;
            doubleJumped = false;
            royState.backToRunningFrom(RoyState.State.JUMP);
        }
    }

    public void TryToJump()
    {
        if (!jumped && royGroundCheck.isGrounded())
        {
            soundControl.playJump();
            jumped = true;
            jumpTimer = 0;

            // The force is scaled by the physics step: jumpForce 500 with a 0.02 s step gives an
            // impulse of 10.
            myBody.AddForce(Vector2.up * jumpForce * Time.fixedDeltaTime, ForceMode2D.Impulse);
            GameStats.jumped();
        }
    }

    /// <summary>
    /// Requires 0.2 s since the last jump or double jump, because both reset jumpTimer. Normal
    /// gravity is restored and vy is zeroed first, so the boost is the same whatever the player was
    /// doing.
    /// </summary>
    public bool tryToDoubleJump(gravityControl gravity)
    {
        if (jumpTimer > 0.2f && canDoubleJump && !doubleJumped)
        {
            gravity.useNormalGravity();
            soundControl.playJump();
            doubleJumped = true;
            jumpTimer = 0;

            myBody.velocity = new Vector2(myBody.velocity.x, 0);
            myBody.AddForce(Vector2.up * jumpForce * Time.fixedDeltaTime, ForceMode2D.Impulse);
            return true;
        }
        return false;
    }

    public void enableSuperJump()
    {
        canDoubleJump = true;
        doubleJumped = false;
    }

    public void disableSuperJump()
    {
        canDoubleJump = false;
        doubleJumped = false;
    }
}
