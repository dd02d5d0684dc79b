/*
 * Moves a Rigidbody2D back and forth along one axis by setting its velocity each physics step and
 * reversing once it strays more than maxDistance from where it started.
 */
using UnityEngine;

public class moveBackAndForth : MonoBehaviour
{

    public bool moveInY;

    public float velocity;
    public float maxDistance;

    private Rigidbody2D myBody;
    private Vector3 originalPosition;

    private float currentVelocityX;
    private float currentVelocityY;
    void Start()
    {

        myBody = this.GetComponent<Rigidbody2D>();
        originalPosition = myBody.position;
        //start moving
        if (moveInY)
        {
            this.currentVelocityY = this.velocity;
            this.currentVelocityX = 0;
        }
        else
        {
            this.currentVelocityX = this.velocity;
            this.currentVelocityY = 0;

        }
    }

    void FixedUpdate()
    {
        // Distance is measured on one axis from the start position, so with velocity 2 and
        // maxDistance 3 the body turns near +3 and again near -3, covering about a 6-unit span.
        float distance = Mathf.Abs(this.originalPosition.x - myBody.position.x);

        if (this.moveInY)
        {
            distance = Mathf.Abs(this.originalPosition.y - myBody.position.y);
        }
        //change the current velocity to opposite if the distance is bigger than max
        if (distance > maxDistance)
        {
            if (moveInY)
            {
                currentVelocityY = -currentVelocityY;
            }
            else
            {
                currentVelocityX = -currentVelocityX;
            }
        }



        myBody.velocity = new Vector2(this.currentVelocityX, this.currentVelocityY);
    }
}
