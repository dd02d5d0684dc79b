/*
 * State machine for the player's glide. TryToFly arms a glide, and flyUpdate turns it into FLYING
 * once the body is airborne and no longer rising fast, zeroing vertical speed and lowering
 * gravity. stopFlying drops the state to NONE with normal gravity. From NONE_FIRSTFLY a glide can
 * be armed freely; from NONE only one second wind per time in the air is allowed, and landing
 * restores NONE_FIRSTFLY. changeFace drives animator layer 6 during a second wind.
 */
using UnityEngine;

public class FlySystem : MonoBehaviour
{
    public enum FlyState { NONE_FIRSTFLY, NONE, WANTS_TO_FLY, FLYING}
    
    //gameobjects
    public GroundCheckSystem royGroundCheck = null;

    public float gravityWhileFlying;
    
    FlyState currentFlyState = FlyState.NONE_FIRSTFLY;
    RoyState royState = null;

    Rigidbody2D myBody = null;
    Animator anim = null;

    controlAnimationParameters animationControl = null;
    roySystemsInterface royInterface = null;

    int secondWindTimes = 0;
    bool changeFace = false;
    /// <summary>
    /// Holds the previous grounded value, so the reset runs only on the frame of landing and not on
    /// every grounded frame.
    /// </summary>
    bool wasOnGround = false;

    void Awake ()
    {
        animationControl = GetComponentInParent<controlAnimationParameters>();
        royInterface = GetComponentInParent<roySystemsInterface>();
        myBody = GetComponentInParent<Rigidbody2D>();
        anim = GetComponentInParent<Animator>();
        royState = GetComponent<RoyState>();
        currentFlyState = FlyState.NONE_FIRSTFLY;
        secondWindTimes = 0;
        changeFace = false;
    }

    bool flying()
    {
        return currentFlyState == FlyState.FLYING;
    }
    bool wantsToFly()
    {
        return currentFlyState == FlyState.WANTS_TO_FLY;
    }
    bool notFlying()
    {
        return currentFlyState == FlyState.NONE || currentFlyState == FlyState.NONE_FIRSTFLY;
    }
    // Update is called once per frame
    void Update ()
    {
        if (GameRules.royIsDead()) { return; }

        flyUpdate();
        anim.SetBool("fly", flying());       
        
        if(changeFace)
        {
            anim.SetLayerWeight(6, 1);
        }
        else
        {
            anim.SetLayerWeight(6, 0);
        }
    }

    void resetFlyState()
    {        
        currentFlyState = FlyState.NONE_FIRSTFLY;
        royState.backToRunningFrom(RoyState.State.FLY);
        changeFace = false;
        secondWindTimes = 0;
        myBody.gravityScale = 1;
    }

    void flyUpdate()
    {
        bool grounded = royGroundCheck.isGrounded();        
        // A glide armed during a jump waits until the body has stopped rising fast. For example,
        // vy 3 keeps waiting, while vy 0.5 starts the glide.
        bool startFly = myBody.velocity.y < 1.0f && !grounded;

        if (grounded && !wasOnGround) {
            if (flying())
                GameStats.stoppedFlying();
            resetFlyState();
        }       
        else if (wantsToFly() && startFly)
        {
            myBody.velocity = new Vector2(myBody.velocity.x, 0);
            myBody.gravityScale = gravityWhileFlying;
            currentFlyState = FlyState.FLYING;
            GameStats.startedFlying();
        }
        
        wasOnGround = grounded;
    }

    //retorna true se conseguiu arracar o flutuar, false caso contrario
    public bool TryToFly()
    {
        if (!flying() && !wantsToFly())                        
        {
            if (currentFlyState == FlyState.NONE_FIRSTFLY)
            {
                currentFlyState = FlyState.WANTS_TO_FLY;
                changeFace = false;
                return true;
            }
            
            // Second wind requires falling faster than 5 units/s. secondWindTimes is cleared only
            // by resetFlyState, so this happens at most once per time in the air.
            bool second = currentFlyState == FlyState.NONE && myBody.velocity.y < -5.0f && secondWindTimes < 1;            

            // Zeroing vy before the impulse of 4 upward gives the same small hop whatever the fall
            // speed was.
            if (second && !royGroundCheck.isGrounded())
            {
                currentFlyState = FlyState.WANTS_TO_FLY;
                changeFace = true;
                secondWindTimes++;
                myBody.velocity = new Vector2(myBody.velocity.x, 0);
                myBody.AddForce(new Vector2(0, 4), ForceMode2D.Impulse);
                return true;
            }
        }        
        return false;
    }
    
    /// <summary>
    /// Sets NONE rather than NONE_FIRSTFLY, so gliding again before landing is possible only
    /// through the second wind.
    /// </summary>
    public void stopFlying()
    {
        if (GameRules.royIsDead())
        {
            return;
        }

        if(flying() || wantsToFly())
        {
            if (flying())
            {
                GameStats.stoppedFlying();
            }                
            currentFlyState = FlyState.NONE;
            myBody.gravityScale = 1;
        }
    }
}
