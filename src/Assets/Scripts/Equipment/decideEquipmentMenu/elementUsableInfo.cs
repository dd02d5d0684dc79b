/*
 * Shows the details of one usable equipment item. When its button is pressed, it equips the item
 * on roy, stores it as the last look and saves the game data. openFor must run before selectItem,
 * because selectItem uses the part type and animator state that openFor keeps.
 */
using UnityEngine;
using UnityEngine.UI;

public class elementUsableInfo : MonoBehaviour
{
    public GameObject button;
    public roySystemsInterface royInterface;
    public Text title;
    public Text infoText;
    public Text categoryText;
    public Image itemImage;

    royEquipment.EquipmentPart selectedType;
    string selectedAnimatorState;

    public void openFor(equipPart part, royEquipment.EquipmentPart type, string category, string animState, string textName, string textInfo, int priceTag, bool bought, Image img)
    {
        selectedType = type;
        selectedAnimatorState = animState;
        title.text = textName;
        infoText.text = textInfo;
        itemImage.sprite = img.sprite;
        categoryText.text = category;
        button.SetActive(true);
    }

    public void reposition(itemImageReposition reposition)
    {
        // Places the item picture using the values held by the given itemImageReposition; the
        // rotation is set in world space, not local space.
        itemImage.rectTransform.localPosition = reposition.newPosition();
        itemImage.rectTransform.localScale = reposition.newScale();
        itemImage.rectTransform.rotation = reposition.newRotation();
    }

    public void selectItem()
    {
        royInterface.enableEquip(selectedType, selectedAnimatorState);
        GameData.setLastLook(selectedAnimatorState, selectedType);
        GameData.Save();

        button.SetActive(false);
    }

    public void close()
    {
        button.SetActive(false);
    }
}
