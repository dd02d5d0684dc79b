/*
 * One-shot pickup: the first touch by the player's feet, top collider or body plays its "on"
 * animation and asks the tagged PowerUpController to start this power-up type, or a random one.
 * done is never cleared.
 */
using UnityEngine;

public class enablePowerUp : MonoBehaviour
{
    public bool randomize = false;
    public PowerUpType type;

    Animator myAnim;
    PowerUpController puController;
    bool done = false;

    void Start()
    {
        myAnim = GetComponent<Animator>();
        puController = GameObject.FindGameObjectWithTag("powerUpController").GetComponent<PowerUpController>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        bool collisionCondition = other.CompareTag("FeetCollider") || other.CompareTag("TopCollider") || other.CompareTag("Player");
        if (collisionCondition && !done)
        {
            done = true;
            myAnim.SetTrigger("on");
            puController.StartPowerUp(type, randomize);
        }
    }
}
