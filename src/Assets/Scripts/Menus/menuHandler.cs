/*
 * Holds one static slot for the menu animator that is currently open, so that opening a menu first
 * closes the previous one.
 */
using UnityEngine;

public class menuHandler : MonoBehaviour
{
    public static Animator openMenu;

    public static void choose(Animator anim)
    {
        if(openMenu != null)
        {
            if (openMenu.GetBool("on"))
            {
                openMenu.SetBool("on", false);
            }
        }

        openMenu = anim;
        openMenu.SetBool("on", true);
    }

    public static void closeAll()
    {
        // openMenu must have been set by choose before closeAll is called; the slot keeps its
        // reference after closing.
        if(openMenu.GetBool("on"))
        {
            openMenu.SetBool("on", false);
        }
    }
}
