/*
 * Detail panel for a single shop item. openFor fills in the texts, images and price and shows the
 * button. selectItem then either buys and equips the item, sets it as the last look and saves, or
 * opens the fruit bank when there are not enough bananas. Either way, the button is hidden
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using static royEquipment;

public class elementBuyableInfo : MonoBehaviour
{
	public GameObject button;
	public roySystemsInterface royInterface;
	public fruitBankMenu fruitBank;
	public Text title;
	public Text infoText;
	public Text price;
	public Text categoryText;
	public Image itemImage;
	public Image myBg;

	EquipmentPart selectedType;
	string selectedAnimatorState;
	equipPart myPart;
	int itemPrice;
	bool boughtItem;
	
	public void openFor(equipPart part, EquipmentPart type, Sprite bg, string category, string animState, string textName, string textInfo, int priceTag, bool bought, Image img)
    {
		myPart = part;
		itemPrice = priceTag;
		selectedType = type;
		selectedAnimatorState = animState;
		title.text = textName;
		infoText.text = textInfo;
		price.text = "x "+ itemPrice;
		// Only the sprite is copied from the given image; its transform is set separately by
		// reposition.
		itemImage.sprite = img.sprite;
		boughtItem = bought;
		myBg.sprite = bg;
		categoryText.text = category;
		button.SetActive(true);
	}

	public void reposition (itemImageReposition reposition) {
		itemImage.rectTransform.localPosition = reposition.newPosition();
		itemImage.rectTransform.localScale = reposition.newScale();
		itemImage.rectTransform.rotation = reposition.newRotation();
	}
	
	public void selectItem()
    {
		bool canBuy = GameData.getBananas() >= itemPrice;
		// An item that is already bought passes this check even without enough bananas. For
		// example, with 50 bananas, a price of 80 and bought set to true, it still goes through.
		if(canBuy || boughtItem) {
			myPart.buy();
			GameData.spendBananas(itemPrice);
			royInterface.enableEquip(selectedType, selectedAnimatorState);
			GameData.setLastLook(selectedAnimatorState, selectedType);
			GameData.Save();

		} else {
			fruitBank.open();
		}

		button.SetActive(false);
	}

	public void close()
    {
		button.SetActive(false);
	}
}
