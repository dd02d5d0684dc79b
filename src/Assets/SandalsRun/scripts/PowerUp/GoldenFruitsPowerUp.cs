/*
 * Holds the golden-fruits power-up state and a list of givePoints observers, reached through
 * static methods on the instance stored in Start; enabling or disabling calls PowerUp or PowerDown
 * on each registered observer.
 */
using UnityEngine;
using System.Collections.Generic;   //list

public class GoldenFruitsPowerUp : MonoBehaviour
{

    public roySystemsInterface royInterface;

    public controlAnimationParameters animationControl;

    private List<givePoints> observers;

    private bool goldenFruits;

    public string equipmentTrigger;

    public int scoreMultiplier; //power multiplies score by...

    private static GoldenFruitsPowerUp instance;

    void Start()
    {
        GoldenFruitsPowerUp.instance = this;

        observers = new List<givePoints>();
    }

    /// <summary>
    /// Every static member reads instance, which is set only in Start, so calling one before Start
    /// has run throws.
    /// </summary>
    public static void staticEnableGoldenFruits()
    {
        GoldenFruitsPowerUp.instance.enableGoldenFruits();
    }

    public static void addObserver(givePoints observer)
    {
        // Observers added while the power-up is already on are not told; they can query
        // isGoldenFruits instead.
        GoldenFruitsPowerUp.instance.observers.Add(observer);
    }

    public static void removeObserver(givePoints observer)
    {
        GoldenFruitsPowerUp.instance.observers.Remove(observer);
    }

    public void enableGoldenFruits()
    {
        //make the observers boost the score
        foreach (givePoints observer in this.observers)
        {
            observer.PowerUp();
        }

        goldenFruits = true;
    }

    public void disableGoldenFruits()
    {
        //make the observers stop boosting the score
        foreach (givePoints observer in this.observers)
        {
            observer.PowerDown();
        }

        goldenFruits = false;
    }

    public static bool isGoldenFruits()
    {
        return GoldenFruitsPowerUp.instance.goldenFruits;
    }

    public static int returnMultiplier()
    {
        return GoldenFruitsPowerUp.instance.scoreMultiplier;
    }

}
