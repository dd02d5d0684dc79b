/*
 * Removes a platform once it falls leftDistance world units behind the main camera's left edge,
 * resetting and deactivating it for reuse or destroying it.
 */
using UnityEngine;

public class destroyWhenOutOfCamera : childrenDestroyer
{

    public bool deactivate;
    private resetPlatform resetter;
    public float leftDistance = 50f;

    void Start()
    {
        resetter = this.GetComponent<resetPlatform>();
    }

    public override void Update()
    {
        // Viewport x 0 is the camera's left edge in world space; with leftDistance 50 and that
        // edge at x=120, the object goes once its x drops below 70.
        float xpos = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, -10)).x;
        //far enough behind the camera
        if (this.transform.position.x < xpos - this.leftDistance)
        {
            if (deactivate)
            { //i can reuse it!
                if (resetter)
                {
                    resetter.reset();
                }
                this.gameObject.SetActive(false);
            }
            else
            { //destroy, i can't reuse it.
                Destroy(this.gameObject);
            }
        }
    }

    public override void canBeDestroyed()
    {
        this.deactivate = false;
    }
}
