/*
 * Shows bonus messages one at a time, each for two seconds. It holds at most one pending message
 * per type, and a newer text replaces an older one. writeNewScore stores the text and calls
 * tryToShow. tryToShow puts a perfect-run message on screen before a fruit message and sets
 * waiting if more messages remain. The delayed hide clears the shown type and calls tryToShow
 * again when something is waiting.
 */
using UnityEngine;
using UnityEngine.UI;

public class writeBonus : MonoBehaviour
{
    public Text myText;

    Animator myAnim;

    string runMessage;
    string fruitMessage;

    bool hasRunMessage;
    bool hasFruitMessage;
    bool waiting;
    BonusType showingType;

    public enum BonusType
    {
        NULL, PERFECTRUN, FRUIT
    }

    void Start ()
    {
        myAnim = GetComponent<Animator>();
    }

    public void writeNewScore(string text, BonusType type)
    {
        switch (type)
        {
            case BonusType.PERFECTRUN:
                runMessage = text;

                // While a perfect-run message is on screen, a new one only replaces the stored
                // text and is not queued to show again.
                if(showingType != BonusType.PERFECTRUN)
                {
                    hasRunMessage = true;
                }
                break;
            case BonusType.FRUIT:
                fruitMessage = text;

                if (showingType != BonusType.FRUIT)
                {
                    hasFruitMessage = true;
                }
                break;
            default:
                break;
        }

        tryToShow();
    }

    void tryToShow()
    {
        // BonusType.NULL means nothing is on screen, so a message can be shown now.
        if(showingType == BonusType.NULL)
        {
            if(hasRunMessage)
            {
                myText.text = runMessage;
                hasRunMessage = false;
                showingType = BonusType.PERFECTRUN;
                myAnim.SetBool("on", true);
                Invoke("hide", 2);
            }
            else if(hasFruitMessage)
            {
                myText.text = fruitMessage;
                hasFruitMessage = false;
                showingType = BonusType.FRUIT;
                myAnim.SetBool("on", true);
                Invoke("hide", 2);
            }

            // Both flags can be set at once; then the fruit message waits for the next hide.
            waiting = hasRunMessage || hasFruitMessage;
        }
        else
        {
            // Something is already on screen, so this call only marks that hide should try again.
            waiting = true;
        }
    }

    void hide()
    {
        showingType = BonusType.NULL;
        myAnim.SetBool("on", false);

        if (waiting)
        {
            tryToShow();
        }
    }
}
