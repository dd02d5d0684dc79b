/*
 * One score row: setScore writes a name and a points string into two Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class nameAndPoints : MonoBehaviour {
    public Text myName;
    public Text myPoints;

    public void setScore(string name, string points)
    {
        myName.text = name;
        myPoints.text = points;
    }

}
