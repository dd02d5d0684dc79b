/*
 * Shows the high-score panel: open fills the rows from saved maximum scores, hands the cached
 * Animator to menuHandler, then hides the start menu and blocks starting, and close reverses this.
 * The Animator is cached in Start, so open relies on Start having run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class scoreMenu : MonoBehaviour {

    public nameAndPoints[] positions;
    private Animator myAnim;
	// Use this for initialization
	void Start () {
        myAnim = GetComponent<Animator>();
	}

    public void open()
    {
        getScores();
        menuHandler.choose(myAnim);
        startMenuScript.hideStartMenu(true);
        startMenuScript.startPossible(false);
    }

    public void close()
    {
        menuHandler.closeAll();
        startMenuScript.hideStartMenu(false);
        startMenuScript.startPossible(true);
    }

    private void getScores()
    {
        KeyValuePair<string, int>[] sortedScores = GameData.serial.maxPoints.ToArray();
        int i = 0;
        foreach(KeyValuePair<string, int> kvp in GameData.serial.maxPoints)
        {
            // Entries beyond the row count are skipped, and rows beyond the entry count keep their
            // old text.
            if (i < positions.Length)
            {
                positions[i].setScore(kvp.Key, "" + kvp.Value);
            }
            i++;
        }
    }
}
