/*
 * Counts fruits caught in a group. When the count reaches fruitNumber, it shows the perfect
 * marker, records the stat and plays a celebration sound. reset hides the marker and restarts the
 * count.
 */
using UnityEngine;

public class fruitPerfect : resetable
{
    public int fruitNumber;
    public GameObject perfect;

    int catched = 0;    

    void Start()
    {
        perfect.SetActive(false);
    }

    public void catchedOne()
    {
        catched += 1;
        // The activeSelf check keeps further catches, such as a sixth catch when fruitNumber is 5,
        // from celebrating again.
        if(catched >= fruitNumber && !perfect.activeSelf)
        {
            perfect.SetActive(true);
            GameStats.fruitPerfectDone();
            soundControl.playCelebrateSound();
        }
    }

    public override void reset()
    {
        perfect.SetActive(false); 
        catched = 0;
    }
}
