/*
 * Lets the scene restart the game through GameRules.resetGame.
 */
using UnityEngine;

public class reset : MonoBehaviour {

    public void resetScene()
    {
        GameRules.resetGame();
    }
}
