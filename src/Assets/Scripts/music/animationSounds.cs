/*
 * Public no-argument methods that animation events can call by name; each forwards to the matching
 * static method on soundControl.
 */
using UnityEngine;

public class animationSounds : MonoBehaviour {
	
	public void playFlyFlap() {
		soundControl.playRandomFlyFlap();
	}
	
	public void playLeaf() {
		soundControl.playLeafLoop();
	}
	
	public void stopLeaf() {
		soundControl.stopLeafLoop();
	}

    public void playVulcanoOut()
    {
        soundControl.playVulcanoOut();
    }

    public void playLanding()
    {
        soundControl.playLanding();
    }
}
