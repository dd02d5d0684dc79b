/*
 * Fires the configured animator trigger each time Roy's feet, top or body collider enters this
 * object's 2D trigger.
 */
using UnityEngine;

public class animateObstacle : MonoBehaviour
{

    public Animator obstacleAnimator;
    public string triggerToSet;

    void OnTriggerEnter2D(Collider2D other)
    {
        bool isRoy = (other.CompareTag("FeetCollider")
                        || other.CompareTag("TopCollider")
                        || other.CompareTag("Player"));

        if (isRoy)
        {
            obstacleAnimator.SetTrigger(triggerToSet);
        }
    }
}
