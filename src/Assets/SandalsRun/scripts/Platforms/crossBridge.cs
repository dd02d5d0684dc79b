/*
 * Reports a bridge crossing to GameStats the first time Roy enters this trigger; reset clears the
 * flag so a pooled bridge counts again on its next use.
 */
using UnityEngine;

public class crossBridge : resetable
{


    private bool crossed;

    void OnTriggerEnter2D(Collider2D other)
    {
        bool isRoy = (other.CompareTag("FeetCollider")
                            || other.CompareTag("TopCollider")
                            || other.CompareTag("Player"));

        if (isRoy && !crossed)
        {
            crossed = true;
            GameStats.crossedBridge();
        }

    }

    public override void reset()
    {
        this.crossed = false;
    }

}
