/*
 * Awards unlockable equipment prizes drawn from three tiers. On Awake, each inspector tier list is
 * emptied into a private pool that keeps only the items the saved game has not yet unlocked,
 * copying each item's object name, display name and icon. winRandomPrize is static and works
 * through the instance stored in Awake. It draws one item for slot one and one for slot two, marks
 * them unlocked, fills the two UI slots and fires the treasure animation. Drawn entries are
 * removed from their pool and are only added back when Awake runs again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardsKeeper : MonoBehaviour
{
    [Serializable]
    public class TreasureEntry
    {
        /// <summary>
        /// Only this field is set in the inspector; the pooled copies built by initItems leave it
        /// null and use item, itemName and itemSprite instead.
        /// </summary>
        public equipPart equipItem = null;
        [HideInInspector]
        public string item = null;
        [HideInInspector]
        public string itemName = null;
        [HideInInspector]
        public Sprite itemSprite = null;

        [SerializeField, HideInInspector]
        private string name = "Treasure";

        public TreasureEntry()
        {
            name = "Treasure";
        }
    }

    public enum TierNumber { ONE, TWO, THREE };

    public Animator treasure;
    public Image itemOneImage;
    public Image itemTwoImage;
    public Text itemOneText;
    public Text itemTwoText; 

    public List<TreasureEntry> tierOneEquips;
    public List<TreasureEntry> tierTwoEquips;
    public List<TreasureEntry> tierThreeEquips;

    private List<TreasureEntry> tierOneItems;
    private List<TreasureEntry> tierTwoItems;
    private List<TreasureEntry> tierThreeItems;

    /// <summary>
    /// Set in Awake; winRandomPrize dereferences it, so it can only be called after a RewardsKeeper
    /// has woken, and the last one to wake is the one used.
    /// </summary>
    private static RewardsKeeper instance_ = null;

    void Awake()
    {
        instance_ = this;
        tierOneItems = new List<TreasureEntry>();
        tierTwoItems = new List<TreasureEntry>();
        tierThreeItems = new List<TreasureEntry>();

        initItems(tierOneEquips, ref tierOneItems);
        initItems(tierTwoEquips, ref tierTwoItems);
        initItems(tierThreeEquips, ref tierThreeItems);
    }

    /// <summary>
    /// Each pass removes the current entry and steps i back, so i stays 0 and equipList ends empty.
    /// For example, three entries with one already unlocked leave two entries in itemList and none
    /// in equipList. Every entry must have equipItem set, since its gameObject name is read.
    /// </summary>
    void initItems(List<TreasureEntry> equipList, ref List<TreasureEntry> itemList)
    {
        for (int i = 0; i < equipList.Count; i++)
        {
            TreasureEntry current = equipList[i];

            bool already = GameData.hasUnlocked(current.equipItem.gameObject.name);
            if (!already)
            {
                TreasureEntry newItem = new TreasureEntry();
                newItem.item = current.equipItem.gameObject.name;
                newItem.itemName = current.equipItem.nameOverride;
                newItem.itemSprite = current.equipItem.icon;
                newItem.equipItem = null;
                itemList.Add(newItem);
            }            

            equipList.Remove(current);            
            i--;
        }
    }

    private bool hasPrizes()
    {
        return tierOneItems.Count > 0 || tierTwoItems.Count > 0 || tierThreeItems.Count > 0;
    }

    /// <summary>
    /// Tier three is never asked for directly and is reached only through the fallback in
    /// getItemFromTier. For example, with pools of sizes 0, 1 and 2, slot one takes tier two's only
    /// item, and slot two then falls through to tier three.
    /// </summary>
    public static void winRandomPrize()
    {
        if (!instance_.hasPrizes())
        {
            Debug.Log("no prizes");
            return;
        }

        Debug.Log("prizes left tier 1: " + instance_.tierOneItems.Count);
        Debug.Log("prizes left tier 2: " + instance_.tierTwoItems.Count);
        Debug.Log("prizes left tier 3: " + instance_.tierThreeItems.Count);

        // Slot one is drawn first, so its fallback can empty a pool that slot two would otherwise
        // have used.
        TreasureEntry tier1 = instance_.getItemFromTier(TierNumber.ONE);
        TreasureEntry tier2 = instance_.getItemFromTier(TierNumber.TWO);

        if (tier1 != null)
        {
            GameData.setUnlockedItem(tier1.item, true);
            instance_.itemOneImage.sprite = tier1.itemSprite;
            instance_.itemOneText.text = tier1.itemName;
        }

        if (tier2 != null)
        {
            GameData.setUnlockedItem(tier2.item, true);
            instance_.itemTwoImage.sprite = tier2.itemSprite;
            instance_.itemTwoText.text = tier2.itemName;
        }

        if (tier1 != null || tier2 != null)
        {
            instance_.treasure.SetTrigger("on");
        }
    }    
        
    /// <summary>
    /// Tries the requested tier, then the first non-empty pool in the order one, two, three;
    /// returns null only when all three pools are empty.
    /// </summary>
    TreasureEntry getItemFromTier(TierNumber tier)
    {
        TreasureEntry result = null;

        switch(tier)
        {
            case TierNumber.ONE:
                result = getItemFromList(ref tierOneItems);
                break;
            case TierNumber.TWO:
                result = getItemFromList(ref tierTwoItems);
                break;
            case TierNumber.THREE:
                result = getItemFromList(ref tierThreeItems);
                break;
        }

        if(result != null)
        {
            return result;
        }

        if (tierOneItems.Count > 0)
        {
            return getItemFromList(ref tierOneItems);
        }
        else if (tierTwoItems.Count > 0)
        {
            return getItemFromList(ref tierTwoItems);
        }
        else if (tierThreeItems.Count > 0)
        {
            return getItemFromList(ref tierThreeItems);
        }

        return null;
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so the index lies in 0..Count-1.
    /// The chosen entry is removed so that it cannot be drawn again.
    /// </summary>
    TreasureEntry getItemFromList(ref List<TreasureEntry> tierList)
    {
        if (tierList.Count > 0)
        {
            TreasureEntry itemChosen = tierList[UnityEngine.Random.Range(0, tierList.Count)];
            tierList.Remove(itemChosen);
            return itemChosen;
        }

        return null;
    }
}
