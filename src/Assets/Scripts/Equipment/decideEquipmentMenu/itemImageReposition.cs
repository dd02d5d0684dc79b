using UnityEngine;

//where the item's picture stands in the info panel.
public class itemImageReposition : MonoBehaviour
{
    public Vector3 position;
    public Vector3 scale = Vector3.one;
    public Vector3 rotation;

    public Vector3 newPosition()
    {
        return position;
    }

    public Vector3 newScale()
    {
        return scale;
    }

    public Quaternion newRotation()
    {
        return Quaternion.Euler(rotation);
    }
}
