/*
 * Samples once per frame whether its circle collider touches the ground layers. It caches the
 * result for other systems and the animator's "grounded" flag. It also returns the player to
 * running on the first grounded frame after a one-shot request.
 */
using UnityEngine;

public class GroundCheckSystem : MonoBehaviour
{
    public LayerMask groundLayer;
    public RoyState royState = null;

    CircleCollider2D myCollider = null;
    Animator anim = null;
    bool grounded;
    bool returnToRun = false;

    void Awake()
    {
        anim = GetComponentInParent<Animator>();
        myCollider = GetComponent<CircleCollider2D>();
    }
	
	void Update ()
    {
        // isGrounded returns this cached value, so systems reading it in FixedUpdate see the
        // result of the last Update.
        grounded = myCollider.IsTouchingLayers(groundLayer);
        anim.SetBool("grounded", grounded);

        if (grounded && returnToRun)
        {
            returnToRun = false;
            royState.backToRunningFrom(RoyState.State.RUN);
        }
	}

    public bool isGrounded()
    {
        return grounded;
    }

    public void returnToRunWhenGrounded()
    {
        returnToRun = true;
    }
}
