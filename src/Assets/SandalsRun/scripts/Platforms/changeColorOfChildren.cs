using UnityEngine;

public class changeColorOfChildren : MonoBehaviour
{

    /*
        Change the color of all child's objects,
        BUT CHANGE ONLY the sortingLayer = "Ground"
    */

    //color to storage
    private Color storedColor;

    //actived by outisde
    public void colorize(Color newColor)
    {
        // Without the includeInactive flag, inactive children are skipped.
        SpriteRenderer[] renderers = this.GetComponentsInChildren<SpriteRenderer>();

        // The color is stored even though only "Ground" renderers change, so
        // colorizeWithStoredColor reapplies the last color.
        this.storedColor = newColor;

        //color all with newColor
        for (int i = 0; i < renderers.Length; i++)
        {
            SpriteRenderer aSprite = renderers[i];
            if (aSprite.sortingLayerName == "Ground")
                aSprite.color = newColor;
        }
    }

    public void colorizeWithStoredColor()
    {
        colorize(this.storedColor);
    }
}
