/*
 * Controls the equipment menu. It has four tabbed item lists and an info popup with three panels:
 * buyable, blocked and usable. openMenu and closeMenu register this animator with menuHandler,
 * move the camera rig, and hide or restore the start menu. equipPart cards call openInfoMenuOf,
 * which shows the panels that match the item's bought and unlocked state. selectOpenItem picks one
 * of those panels to act on and then closes the popup. Start caches the panel scripts, sets the
 * 4:3 layout flag and opens the hat tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class equipmentMenuControl : MonoBehaviour
{
    public GameObject elementInfoObject;
    public GameObject buyable, blocked, usable;

    public Animator cameraRigAnim;
    public appear score;

    public GameObject hats, skins, masks, shoes;
    public Animator hatTab;
    public Animator skinTab;
    public Animator maskTab;
    public Animator shoeTab;

    public Sprite boughtBG;
    public Sprite commmonBG, rareBG, epicBG, legendaryBg;

    elementBuyableInfo infoBuyableScript;
    elementBlockedInfo infoBlockedScript;
    elementUsableInfo infoUsableScript;

    GameObject currentMenu;
    Animator currentTabAnim;
    Animator myAnim;

    // Use this for initialization
    void Start()
    {
        infoBuyableScript = buyable.GetComponent<elementBuyableInfo>();
        infoBlockedScript = blocked.GetComponent<elementBlockedInfo>();
        infoUsableScript = usable.GetComponent<elementUsableInfo>();

        elementInfoObject.SetActive(false);
        myAnim = GetComponent<Animator>();

        // The "ipad" bool is true only when the aspect ratio is 4:3, so the camera and menu can
        // use their alternate layout.
        cameraRigAnim.SetBool("ipad", AppResolution.currentAspectRatio == AspectRatio.FourByThree);
        myAnim.SetBool("ipad", AppResolution.currentAspectRatio == AspectRatio.FourByThree);

        changeTab("hat");
    }

    public void openMenu()
    {
        menuHandler.choose(myAnim);
        // Both triggers are reset before one is set, so a trigger still pending from an earlier
        // call cannot fire afterwards.
        cameraRigAnim.ResetTrigger("equip");
        cameraRigAnim.ResetTrigger("idle");
        cameraRigAnim.SetTrigger("equip");
        score.appearStayDown(true);
        startMenuScript.hideStartMenu(true);
        startMenuScript.startPossible(false);
    }

    public void closeMenu()
    {
        menuHandler.closeAll();
        cameraRigAnim.ResetTrigger("equip");
        cameraRigAnim.ResetTrigger("idle");
        cameraRigAnim.SetTrigger("idle");
        score.goAway();
        startMenuScript.hideStartMenu(false);
        startMenuScript.startPossible(true);
    }

    public void openInfoMenuOf(equipPart part, royEquipment.EquipmentPart type, Sprite bg, string category, string animatorState, string textName, string textInfo, int price, bool bought, Image img, itemImageReposition repositionItem)
    {
        // The three panel states are set separately: usable if bought, blocked if locked, and
        // buyable if unlocked but not bought.
        usable.SetActive(bought);
        blocked.SetActive(!part.isUnlocked());
        buyable.SetActive(part.isUnlocked() && !bought);

        // For a locked item, only the blocked panel is switched on here; elementInfoObject itself
        // is not activated.
        if (bought)
        {
            infoUsableScript.reposition(repositionItem);
            infoUsableScript.openFor(part, type, category, animatorState, textName, textInfo, price, bought, img);
            elementInfoObject.SetActive(true);
        }
        else if (part.isUnlocked())
        {
            infoBuyableScript.reposition(repositionItem);
            infoBuyableScript.openFor(part, type, bg, category, animatorState, textName, textInfo, price, bought, img);
            elementInfoObject.SetActive(true);
        }
    }

    public void selectOpenItem()
    {
        // The order of checks sets priority: buyable, then blocked, and usable in every other
        // case.
        if (buyable.activeSelf)
        {
            
            infoBuyableScript.selectItem();
        }
        else if (blocked.activeSelf)
        {
          
            infoBlockedScript.selectItem();
        }
        else
        {
          
            infoUsableScript.selectItem();
        }

        closeInfo();
    }

    public void closeInfo()
    {
        // Every panel is closed whichever one was open, and then the shared popup object is
        // hidden.
        infoBlockedScript.close();
        infoBuyableScript.close();
        infoUsableScript.close();
        elementInfoObject.SetActive(false);
    }

    public void changeTab(string tab)
    {
        // The previous tab's list and tab highlight are turned off first; currentMenu is null only
        // before the first call.
        if (currentMenu != null)
        {
            currentMenu.SetActive(false);
            currentTabAnim.SetBool("on", false);
        }

        // A string not listed below leaves nothing shown, and currentMenu still refers to the list
        // that was just hidden.
        switch (tab)
        {
            case "hat":
                hats.SetActive(true);
                hatTab.SetBool("on", true);
                currentTabAnim = hatTab;
                currentMenu = hats;
                break;
            case "mask":
                masks.SetActive(true);
                maskTab.SetBool("on", true);
                currentTabAnim = maskTab;
                currentMenu = masks;
                break;
            case "shoe":
                shoes.SetActive(true);
                shoeTab.SetBool("on", true);
                currentTabAnim = shoeTab;
                currentMenu = shoes;
                break;
            case "skin":
                skins.SetActive(true);
                skinTab.SetBool("on", true);
                currentTabAnim = skinTab;
                currentMenu = skins;
                break;
        }
    }
}
