/*
 * Sets up one item card in the equipment menu. In Awake it finds its child texts and images, sets
 * the displayed name and the tier background, and reads its bought and unlocked state from
 * GameData, using the GameObject's name as the key. The startBought and startUnlocked flags write
 * that state on first run. A tap passes the card's data to equipmentMenuControl, which opens the
 * right info panel. buy and SetLocked change the look after a purchase or an unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class equipPart : MonoBehaviour {

    public bool startBought, startUnlocked;
    public equipmentMenuControl menu;
    public royEquipment.EquipmentPart type;
    public tier category;
    [TextArea]
    public string textInfo;
    public string nameOverride = string.Empty;
    public int price;
    public Sprite icon;
    [HideInInspector] public Image myImage;

    itemImageReposition reposition;
    string animatorState;
    string name;
    string NameToDisplay;
    bool bought;

    Text priceTag;
    Text textCategory;
    Text textName;
    Image bg;
    Image lockIcon;
    Sprite infoBg;

    void Awake()
    {
        name = gameObject.name;
        // The child order in the hierarchy decides which Text is the name, category or price and
        // which Image is the background, icon or lock icon; reordering the children swaps these
        // roles.
        textName = GetComponentsInChildren<Text>()[0];
        textCategory = GetComponentsInChildren<Text>()[1];
        priceTag = GetComponentsInChildren<Text>()[2];
        bg = GetComponentsInChildren<Image>()[0];
        myImage = GetComponentsInChildren<Image>()[1];
        lockIcon = GetComponentsInChildren<Image>()[2];

        if (string.IsNullOrEmpty(nameOverride))
        {
            textName.text = name;
            NameToDisplay = name;
        }
        else
        {
            textName.text = nameOverride;
            NameToDisplay = nameOverride;
        }

        switch (category)
        {
            // The COMMON tier keeps the background sprite already set and only records commmonBG
            // for the info panel.
            case equipPart.tier.COMMON:
                infoBg = menu.commmonBG;
                break;
            case equipPart.tier.RARE:
                bg.sprite = menu.rareBG;
                infoBg = menu.rareBG;
                break;
            case equipPart.tier.EPIC:
                bg.sprite = menu.epicBG;
                infoBg = menu.epicBG;
                break;
            case equipPart.tier.LEGENDARY:
                bg.sprite = menu.legendaryBg;
                infoBg = menu.legendaryBg;
                break;
            default:
                print("category error");
                break;
        }

        // The GameObject name serves as the save key for the bought and unlocked checks and is
        // also passed to the menu as the animator state.
        animatorState = name;
        myImage.sprite = icon;
        textCategory.text = category.ToString();
        priceTag.text = "" + price;
        reposition = GetComponent<itemImageReposition>();
        bought = GameData.hasBought(animatorState);

        // A start-bought item is marked unlocked and then bought, so it appears owned the first
        // time the game runs.
        if (startBought && !GameData.hasBought(name))
        {
            GameData.setUnlockedItem(name, true);
            buy();
        }

        if (startUnlocked && !GameData.hasUnlocked(name))
        {
            GameData.setUnlockedItem(name, true);
        }

        changeLook();

        // The card is greyed out and shows the lock icon until GameData reports that the item is
        // unlocked.
        SetLocked(!GameData.hasUnlocked(animatorState));
    }

    public void touchButton()
    {
        menu.openInfoMenuOf(this, type, infoBg, category.ToString(), animatorState, NameToDisplay, textInfo, price, bought, myImage, reposition);
    }

    public void buy()
    {
        GameData.setBoughtItem(animatorState, true);
        bought = true;
        changeLook();
    }

    public void SetLocked(bool isLocked)
    {
        if (!isLocked)
        {
            priceTag.color = Color.white;
            textCategory.color = Color.white;
            textName.color = Color.white;
            bg.color = Color.white;
            myImage.color = Color.white;
            lockIcon.enabled = false;
        }
        else
        {
            priceTag.color = Color.gray;
            textCategory.color = Color.gray;
            textName.color = Color.gray;
            bg.color = Color.gray;
            myImage.color = Color.black;
            lockIcon.enabled = true;
        }
    }

    void changeLook()
    {
        if (bought)
        {
            priceTag.text = "yours!";
            // Moves the price text to x = 0 so "yours!" sits centred while keeping its height.
            priceTag.rectTransform.anchoredPosition = new Vector2(0, priceTag.rectTransform.anchoredPosition.y);
            bg.sprite = menu.boughtBG;
        }
    }

    public bool isUnlocked()
    {
        return GameData.hasUnlocked(animatorState);
    }

    public enum tier
    {
        COMMON, RARE, EPIC, LEGENDARY
    }
}
