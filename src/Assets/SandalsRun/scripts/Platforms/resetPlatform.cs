using UnityEngine;

public class resetPlatform : MonoBehaviour
{

    resetable[] scripts;

	//let's get all scripts for resetting it later.
    void Start()
    {
        // Collected once at Start, inactive children included. resetable components added later
        // are not reset.
        scripts = this.GetComponentsInChildren<resetable>(true);
    }

    public void reset()
    {
        foreach (resetable each in scripts)
        {
            each.reset();
        }
    }
}
