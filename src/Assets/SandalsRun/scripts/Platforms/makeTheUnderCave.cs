/*
 * Assembles a cave from four randomly chosen prefabs, one from each array, laid in a row as
 * children of this object, then recolors them with the color stored by changeColorOfChildren.
 */
using UnityEngine;
using System.Collections;

public class makeTheUnderCave : MonoBehaviour
{
    public int pieceLenght = 32;
    public int endLenght = 40;

    public GameObject[] begginings;
    public GameObject[] middles;
    public GameObject[] endings;
    public GameObject[] highEndings;

    private GameObject aBegining;
    private GameObject aMiddle;
    private GameObject anEnd;
    private GameObject aHighEnd;

    private changeColorOfChildren colorThis;

    void Start()
    {
        StartCoroutine(createParts());
    }

    /// <summary>
    /// Runs as a coroutine so the pieces appear one per second; each array needs at least one
    /// element, since Random.Range(0, 0) returns 0 and indexing an empty array throws.
    /// </summary>
    IEnumerator createParts()
    {
        this.colorThis = this.GetComponent<changeColorOfChildren>();

        int randBeg = UnityEngine.Random.Range(0, begginings.Length);
        aBegining = begginings[randBeg];

        int randMid = UnityEngine.Random.Range(0, middles.Length);
        aMiddle = middles[randMid];

        int randEnd = UnityEngine.Random.Range(0, endings.Length);
        anEnd = endings[randEnd];

        int randHighEnd = UnityEngine.Random.Range(0, highEndings.Length);
        aHighEnd = highEndings[randHighEnd];

        GameObject begi = Instantiate(aBegining, Vector3.zero, Quaternion.identity);
        begi.transform.SetParent(this.transform);
        // Setting localPosition after parenting places each piece relative to this object,
        // whatever world position was passed to Instantiate.
        begi.transform.localPosition = Vector3.zero;
        yield return new WaitForSeconds(1);
        //midei gruda nela
        GameObject midi = Instantiate(aMiddle, new Vector3(pieceLenght, 0, 0), Quaternion.identity);
        midi.transform.SetParent(this.transform);
        midi.transform.localPosition = new Vector3(pieceLenght, 0, 0);
        yield return new WaitForSeconds(1);
        //end gruda nela
        GameObject ending = Instantiate(anEnd, new Vector3(pieceLenght * 2, 0, 0), Quaternion.identity);
        ending.transform.SetParent(this.transform);
        ending.transform.localPosition = new Vector3(pieceLenght * 2, 0, 0);
        yield return new WaitForSeconds(1);
        //highEnd gruda nela
        GameObject highEnd = Instantiate(aHighEnd, new Vector3((pieceLenght * 2) + endLenght, 0, 0), Quaternion.identity);
        highEnd.transform.SetParent(this.transform);
        highEnd.transform.localPosition = new Vector3((pieceLenght * 2) + endLenght, 0, 0);

        // Runs after the last piece is parented, so the stored color reaches every Ground-layer
        // sprite in all four pieces.
        colorThis.colorizeWithStoredColor();
    }


}
