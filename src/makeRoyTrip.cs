/*
 * Makes roy trip once when one of roy's tagged colliders enters the trigger. It uses the trip
 * animation string chosen from type in Awake. If roy is invincible, it plays an explosion and
 * hides the obstacle sprites instead. reset, inherited from resetable, lets the obstacle trigger
 * again and shows the sprites.
 */
using UnityEngine;

public class makeRoyTrip : resetable
{
    public SpriteRenderer[] obstacleSprites;
    public TripType type;

    bool alreadyTriggered;
    float velocityPercentage = 1;
    roySystemsInterface royInterface;
    string tripString;

    public enum TripType
    {
        NORMAL, FALLBACK, ROLLOVER, FIRE, CHOMPED
    }

    void Awake ()
    {
        // Roy's interface is looked up once in Awake through GameRules.
        royInterface = GameRules.roy().GetComponent<roySystemsInterface>();
        alreadyTriggered = false;

        // Each trip type has its own animation string; tripString stays null for any other value.
        switch (type)
        {
            case TripType.NORMAL:
                tripString = "tripped";
                break;
            case TripType.FALLBACK:
                tripString = "fallback";
                break;
            case TripType.ROLLOVER:
                tripString = "rollover";
                break;
            case TripType.FIRE:
                tripString = "fire";
                break;
            case TripType.CHOMPED:
                tripString = "chomped";
                break;
            default:
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the first entry counts until reset runs, and nothing happens while roy is dead.
        if (alreadyTriggered || GameRules.royIsDead())
        {
            return;
        }

        if (other.CompareTag("FeetCollider") || other.CompareTag("TopCollider") || other.CompareTag("Player"))
        {
            // The trigger is used up in both outcomes below.
            alreadyTriggered = true;

            if(royInterface.isInvincible())
            {
                // An invincible roy breaks through the obstacle, and its sprites are hidden
                // instead of roy tripping.
                royInterface.instantiateExplotion();

                foreach (SpriteRenderer s in obstacleSprites)
                {
                    s.enabled = false;
                }
            }
            else
            {
                royInterface.makeRoyTripBy(velocityPercentage, tripString);
            }
        }
    }

    public override void reset()
    {
        // Lets the obstacle trigger again and shows its sprites after they were hidden.
        alreadyTriggered = false;

        foreach (SpriteRenderer s in obstacleSprites)
        {
            s.enabled = true;
        }
    }
}
