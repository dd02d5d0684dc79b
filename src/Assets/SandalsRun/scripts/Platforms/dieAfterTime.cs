/*
 * Deactivates or destroys its object, per deactivate, time seconds after Start; Start runs once
 * per component, so reactivation does not schedule it again.
 */
using UnityEngine;

public class dieAfterTime : MonoBehaviour
{
    public bool deactivate; //deactivate instead of destroy
    public float time;
    private float timer;

    void Start()
    {

        this.Invoke("kill", this.time);
    }

    private void kill()
    {
        if (deactivate)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            Destroy(this.gameObject);
        }

    }

}
