using UnityEngine;

//a locked item can't be chosen.
public class elementBlockedInfo : MonoBehaviour
{
    public void selectItem()
    {
        this.close();
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
