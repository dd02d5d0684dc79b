/*
 * Instantiates the prefab at path as a child of this object, only once until unload destroys it.
 */
using UnityEngine;

public class backgroundLoader : MonoBehaviour
{
    //path in Resources
    public string path;

    private GameObject background;

    public void load()
    {
        if (background == null)
        {
            GameObject loaded = GameResourceLoader.Load(path);
            background = Instantiate(loaded, transform.position, Quaternion.identity, transform);
        }
    }

    public void unload()
    {
        if (background != null)
        {
            Destroy(background);
            background = null;
        }

        // Unused assets are released even when nothing was loaded.
        GameResourceLoader.UnloadUnusedAssets();
    }
}
