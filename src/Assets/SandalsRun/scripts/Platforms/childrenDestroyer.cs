/*
 * A base behaviour whose Update and canBeDestroyed are empty virtual hooks for subclasses.
 */
using UnityEngine;

public class childrenDestroyer : MonoBehaviour
{

    public virtual void Update()
    {

    }

    public virtual void canBeDestroyed()
    {

    }
}
