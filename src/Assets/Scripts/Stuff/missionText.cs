/*
 * Wraps a sibling Text so callers can test for an exact string match or replace it.
 */
using UnityEngine;
using UnityEngine.UI;

public class missionText : MonoBehaviour
{
    private Text myText;

    void Awake()
    {
        myText = GetComponent<Text>();
    }

    public bool isItMe(string text)
    {
        return text == myText.text;
    }

    public void changeText(string newText)
    {
        myText.text = newText;
    }
}
