/*
 * Counts fruits picked up close together, saves a new best combo, and writes a bonus every
 * fruitsForBonus fruits; tutorial fruits don't count.
 */
using UnityEngine;

public class fruitComboKeeper : MonoBehaviour
{
    public writeBonus bonus;
    public float maxGap = 1f;
    public int fruitsForBonus = 10;

    int combo;
    float lastFruitTime;

    public void gotFruit()
    {
        if (GameRules.activeTutorial())
        {
            return;
        }

        //too long without fruits, the combo is over
        if (Time.time - lastFruitTime > maxGap)
        {
            combo = 0;
        }

        combo++;
        lastFruitTime = Time.time;

        if (combo > GameStats.getMaxFruitCombo())
        {
            GameData.setMaxFruitCombo(combo);
            GameStats.updateData();
        }

        // With 10, bonuses come at 10, 20, 30 and so on.
        if (combo % fruitsForBonus == 0)
        {
            bonus.writeNewScore("FRUIT COMBO x" + combo + "!", writeBonus.BonusType.FRUIT);
        }
    }
}
