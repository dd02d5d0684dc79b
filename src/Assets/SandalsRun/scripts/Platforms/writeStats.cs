/*
 * Fills the four record texts from GameStats and shows them by activating every child; Start hides
 * them until showStats is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class writeStats : MonoBehaviour
{
    public Text maxDistanceText;
    public Text maxFruitComboText;
    public Text maxPerfectRunText;
    public Text maxPointsText;

    void Start()
    {
        this.dontShow();
    }

    public void showStats()
    {
        // Distance rounds to whole metres, so 152.6 gives "BEST DISTANCE: 153M"; the perfect run
        // keeps two decimals, so 3.14159 gives 3.14.
        maxDistanceText.text = "BEST DISTANCE: " + Mathf.Round(GameStats.getMaxDistanceRun()) + "M";
        maxFruitComboText.text = "BEST FRUIT COMBO: " + GameStats.getMaxFruitCombo();
        maxPerfectRunText.text = "BEST PERFECT RUN: " + System.Math.Round(GameStats.getMaxPerfectRunDistance(), 2) + " SECONDS";
        maxPointsText.text = "HIGH SCORE: " + GameStats.getMaxPoints();

        this.setVisible(true);
    }

    public void dontShow()
    {
        this.setVisible(false);
    }

    //the records hang from this object
    private void setVisible(bool visible)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(visible);
        }
    }
}
