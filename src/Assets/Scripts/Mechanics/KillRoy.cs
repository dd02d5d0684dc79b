/*
 * Kills roy with the configured death type when one of roy's three tagged colliders enters this
 * trigger, playing the attached sound first if there is one.
 */
using UnityEngine;

public class KillRoy : MonoBehaviour
{
    public DeathType typeOfDeath;

    AudioSource myAudio;

    public enum DeathType
    {
        SPIKES, DROWN, FIRE
    }

    void Start ()
    {
        myAudio = GetComponent<AudioSource>();
    }
   
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("FeetCollider") || other.CompareTag("TopCollider") || other.CompareTag("Player"))
        {
            if (myAudio != null)
            {
                myAudio.Play();
            }

            // The search goes upward from the collider's object, so the tagged colliders must sit
            // under the object that holds roySystemsInterface.
            roySystemsInterface royInterface = other.gameObject.GetComponentInParent<roySystemsInterface>();
            royInterface.killRoy(typeOfDeath);
        }
    }
}
