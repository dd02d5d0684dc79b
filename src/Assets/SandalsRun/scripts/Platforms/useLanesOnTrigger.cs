using UnityEngine;

//when roy hits this GameObject, the next platforms are lanes for a while.
public class useLanesOnTrigger : MonoBehaviour
{
    public float time;

    void OnTriggerEnter2D(Collider2D other)
    {
        // Fires on every entry of the feet collider, with no once-only guard.
        if (other.CompareTag("FeetCollider"))
        {
            spawnerHandler.instance.useLanes(time);
        }
    }
}
