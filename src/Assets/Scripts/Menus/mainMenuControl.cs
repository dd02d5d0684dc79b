using UnityEngine;

public class mainMenuControl : MonoBehaviour {

    Animator myAnim;
    bool optionsActive;

    // Use this for initialization
    void Start () {
        myAnim = GetComponent<Animator>();
        optionsActive = false;
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void toggleOptions()
    {
        optionsActive = !optionsActive;
        myAnim.SetBool("optionsOn", optionsActive);
    }
}
