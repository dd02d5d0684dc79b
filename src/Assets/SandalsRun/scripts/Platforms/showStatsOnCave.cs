/*
 * When Roy enters the trigger, tells the writeStats on the statsKeeper-tagged object to show its
 * stats, or to hide them when cancelStats is set.
 */
using UnityEngine;

//show writeStats.

public class showStatsOnCave : MonoBehaviour
{
    public bool cancelStats;

    private writeStats stats;

    void Start()
    {
        stats = GameObject.FindGameObjectWithTag("statsKeeper").GetComponent<writeStats>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        bool isRoy = (other.CompareTag("FeetCollider") || other.CompareTag("TopCollider") || other.CompareTag("Player"));

        if (isRoy)
        { //yeah!
            if (cancelStats)
            {
                stats.dontShow();
            }
            else
            {
                stats.showStats();
            }

        }

    }
}
