using UnityEngine;

//left and right connection points of a platform.
public class PlatformData : MonoBehaviour
{
    /// <summary>
    /// Left connection point first, then right. This class has no logic; other scripts read these
    /// values.
    /// </summary>
    public float xLeft;
    public float yLeft;
    public float xRight;
    public float yRight;
}
