/*
 * Erases the saved game data first and only then has GameStats refresh, so the refresh reads the
 * erased state.
 */
using UnityEngine;

public class eraseSavedData : MonoBehaviour {

	public void erase()
    {
        GameData.EraseSavedData();
        GameStats.updateData();
    }
}
