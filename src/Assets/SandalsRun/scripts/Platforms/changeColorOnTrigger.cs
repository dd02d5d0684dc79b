using UnityEngine;

public class changeColorOnTrigger : resetable
{

    /*
    /*  WHEN roy hits this GameObject, change the color of all childrens.
	*/

    public Color newColor;

    private Color originalColor;

    private SpriteRenderer[] renderers;		//every child's render, gui included

    void Start()
    {
        //prepare to change color of all childrens
        renderers = this.GetComponentsInChildren<SpriteRenderer>(true);

        // The first renderer's color is taken as the original for all of them, so at least one
        // SpriteRenderer child is required.
        this.originalColor = renderers[0].color;
    }


	//When roy hits
    void OnTriggerEnter2D(Collider2D other)
    {

        // Only feet and top colliders count here; the Player tag does not trigger a color change.
        if (other.gameObject.CompareTag("FeetCollider") || other.gameObject.CompareTag("TopCollider"))
        {
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].color = newColor;
            }
        }
    }

    //reset platform
    public override void reset()
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].color = this.originalColor;
        }
    }
}
