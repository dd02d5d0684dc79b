/*
 * Moves a chasing body along behind the roy object, using roy's own horizontal velocity to set its
 * speed and steering up or down toward roy's height. FixedUpdate advances two timers and then
 * calls normalMove on every physics step. advanceToRoy raises an index into distances and makes
 * the body run faster until the gap to roy shrinks to the distance at that index.
 * checkIfHasToGoBack lowers the index again each time chaseTime passes without another advance.
 * distances needs at least one entry, and advanceOverrideForTutorial needs at least two.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public GameObject roy;

    public float chaseTime;
    public int[] distances;
    public float yVelocity = 1;

    /// <summary>
    /// Index into distances; kept between 0 and distances.Length - 1 by the clamps in advanceToRoy
    /// and checkIfHasToGoBack.
    /// </summary>
    int currentDistancePos;
    float currentDistance;
    bool hasToAdvance;
    float lowDifference;
    float highMultiplier;
    
    Rigidbody2D royBody;
    Rigidbody2D myBody;
    Transform royTransform;

    float heightTimer;
    float chaseTimer;
    bool goUp;

    void Start()
    {
        royTransform = roy.transform;
        royBody = roy.GetComponent<Rigidbody2D>();
        myBody = GetComponent<Rigidbody2D>();

        goUp = true;
        lowDifference = 0.2f;
        highMultiplier = 2;
        currentDistancePos = 0;
        currentDistance = distances[currentDistancePos];
    }

    void FixedUpdate()
    {
        heightTimer += Time.fixedDeltaTime;
        chaseTimer += Time.fixedDeltaTime;

        normalMove();
    }

    void normalMove()
    {
        if (!royTransform)
        {
            return;
        }

        // The vertical direction is chosen again only every half second, so between checks the
        // body keeps rising or sinking at yVelocity.
        if (heightTimer > 0.5f)
        {
            heightTimer = 0;

            goUp = royTransform.position.y > transform.position.y;
        }

        checkIfHasToGoBack();

        // The default speed trails roy slightly, so the gap slowly grows; for example, roy at 5
        // gives 5 - 0.2 = 4.8.
        float finalMoveSpeed = royBody.velocity.x - lowDifference;

        if (hasToAdvance)
        {
            // While advancing, the body runs at twice roy's speed (5 gives 10), which closes the
            // gap.
            finalMoveSpeed = royBody.velocity.x * highMultiplier;
        }

        // When the gap is at or below currentDistance, advancing stops in this same step and the
        // trailing speed is used again.
        if (royTransform.position.x - transform.position.x <= currentDistance)
        {
            hasToAdvance = false;
            finalMoveSpeed = royBody.velocity.x - lowDifference;
        }

        if (goUp)
        {
            myBody.velocity = new Vector2(finalMoveSpeed, yVelocity);
        }
        else
        {
            myBody.velocity = new Vector2(finalMoveSpeed, -yVelocity);
        }
    }

    public void advanceToRoy()
    {
        if (GameRules.activeTutorial())
        {
            return;
        }

        hasToAdvance = true;
        chaseTimer = 0;

        currentDistancePos++;

        // Repeated advances stop at the last entry of distances.
        if (currentDistancePos > distances.Length - 1)
        {
            currentDistancePos = distances.Length - 1;
        }

        currentDistance = distances[currentDistancePos];

        badGuySoundControl.playMegaFirebeingSound(transform.position);
    }

    public void advanceOverrideForTutorial()
    {
        hasToAdvance = true;
        chaseTimer = 0;

        // Puts the body distances[0] units behind roy on x and starts at index 1; unlike
        // advanceToRoy, this method skips the tutorial check.
        transform.position = new Vector3(royTransform.position.x - distances[0], transform.position.y, transform.position.z);
        currentDistancePos = 1;
        currentDistance = distances[currentDistancePos];

        badGuySoundControl.playMegaFirebeingSound(transform.position);
    }

    void checkIfHasToGoBack()
    {
        // chaseTimer is reset by advanceToRoy, so the index drops by one only after chaseTime
        // seconds pass with no new advance; it never goes below 0.
        if (chaseTimer > chaseTime)
        {
            chaseTimer = 0;

            currentDistancePos--;

            if (currentDistancePos < 0)
            {
                currentDistancePos = 0;
            }

            currentDistance = distances[currentDistancePos];
        }
    }
}
