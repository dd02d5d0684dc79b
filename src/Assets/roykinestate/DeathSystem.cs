/*
 * Runs the player's death. It switches music to the death track, schedules the end laugh and end
 * menu for 4 s later, plays the death animation and applies a movement for the cause of death. It
 * then marks the player dead in the game rules and the start menu, and ends any active power-up.
 */
using UnityEngine;

public class DeathSystem : MonoBehaviour
{    
    public controlAnimationParameters animParameters = null;
    public LoopSelector sound = null;
    public PowerUpController puController = null;
    public endMenuScript endMenu = null;

    // components
    Rigidbody2D myBody = null;

    // Use this for initialization
    void Start ()
	{
        myBody = GetComponentInParent<Rigidbody2D>();
    }

    void endLaugh()
    {
        badGuySoundControl.playEndLaughSound();
        endMenu.showEndMenu();
    }
    
    // Para o boneco de acordo com o tipo de morte 
    public void dieWith(KillRoy.DeathType type)
    {
        sound.changeTrackTo(LevelType.DEATH);
        // Invoke looks the method up by its string name, so renaming endLaugh breaks the end menu;
        // the delay runs in scaled time.
        Invoke("endLaugh", 4.0f);
        animParameters.dieWith(type);
        
        switch(type)
        {
            case KillRoy.DeathType.SPIKES:
                spikesMovement();
                break;
            case KillRoy.DeathType.DROWN:
                drownMovement();
                break;
            case KillRoy.DeathType.FIRE:
                fireMovement();
                break;
        }
        GameRules.killRoy();
        startMenuScript.royDied();

        puController.StopPowerUp();
    }    

    /// <summary>
    /// The velocity is read before it is zeroed. For example, vx 3 gives xVel 6 and yVel 48, so the
    /// impulse (-6, 48) throws the body back and up, while heavy drag and gravity bring it down
    /// quickly.
    /// </summary>
    void spikesMovement()
    {
        myBody.drag = 15;
        myBody.gravityScale = 8;
        float xVel = myBody.velocity.x*2;
        float yVel = xVel * myBody.gravityScale;
        myBody.velocity = new Vector2(0, 0);        
        myBody.AddForce(new Vector2(-xVel, yVel), ForceMode2D.Impulse);
    }

    /// <summary>
    /// Setting isKinematic hands the body over from physics, so it stays where it stopped.
    /// </summary>
    void drownMovement()
    {
        myBody.drag = 15;
        myBody.gravityScale = 0;
        myBody.velocity = new Vector2(0, 0);
        myBody.isKinematic = true;
    }

    /// <summary>
    /// The y part comes from the raw x velocity: vx 3 gives the impulse (9, 15), pushing the body
    /// forward and up.
    /// </summary>
    void fireMovement()
    {
        myBody.drag = 15;
        myBody.gravityScale = 5;
        float xVel = myBody.velocity.x * 3;
        float yVel = myBody.velocity.x * myBody.gravityScale;
        myBody.velocity = new Vector2(0, 0);
        myBody.AddForce(new Vector2(xVel, yVel), ForceMode2D.Impulse);
    }
}
