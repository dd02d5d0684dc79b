/*
 * Base behaviour whose reset does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class resetable : MonoBehaviour
{

    public virtual void reset()
    {

    }
}
