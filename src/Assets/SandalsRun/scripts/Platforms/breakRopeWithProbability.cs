/*
 * Gives a rope a chance to snap when Roy touches it: a random roll may disable the distance joint,
 * play the attached sound and turn off the colliders.
 */
using UnityEngine;

public class breakRopeWithProbability : MonoBehaviour
{

    public DistanceJoint2D breakJoint;
    public float breakProbability;
    private AudioSource myAudio;
    private Collider2D[] woodsColliders;

    void Start()
    {
        this.myAudio = this.GetComponent<AudioSource>();
        // GetComponentsInChildren also returns colliders on this object, so breaking turns off
        // this trigger too and stops further rolls.
        this.woodsColliders = this.GetComponentsInChildren<Collider2D>();
    }

    //wait for royCollider to hit the list
    void OnTriggerEnter2D(Collider2D other)
    {

        bool isRoy = (other.CompareTag("FeetCollider")
                      || other.CompareTag("TopCollider")
                      || other.CompareTag("Player"));

        // Checking breakJoint.enabled keeps a rope that has already broken from rolling again.
        if (isRoy && this.breakJoint.enabled)
        {
            //generate a chanse!
            float chance = UnityEngine.Random.value; //0.0 to 1.0
            //lucky?
            if (chance < this.breakProbability)
            {
                //break!
                myAudio.Play();
                this.breakJoint.enabled = false;
                this.disableCollision();
            }
        }
    }


    void disableCollision()
    {
        for (int i = 0; i < woodsColliders.Length; i++)
        {
            Collider2D aCollider = woodsColliders[i];
            aCollider.enabled = false;
        }
    }
}
