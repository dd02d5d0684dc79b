/*
 * Fades one AudioSource to silence. fadeOutSource records the source and its current volume. Each
 * fixed step then lowers the volume by that fraction of the starting volume, so 0.01 takes 100
 * steps, and the source is stopped at zero.
 */
using UnityEngine;

public class fadeOut : MonoBehaviour {

    private bool fading;
    private AudioSource currentTrack;
    private float fadeStep;
    private float originalVolume;
    
    
	void Start () {
	
	}
	
	void FixedUpdate () {
        if (fading && currentTrack != null)
        {
            currentTrack.volume -= fadeStep * originalVolume;
            if (currentTrack.volume <= 0)
            {
                currentTrack.Stop();
                fading = false;
            }
        }
	}

    public void fadeOutSource(ref AudioSource source, float fadeStepPercentage)
    {
        fading = true;
        currentTrack = source;
        fadeStep = fadeStepPercentage;
        originalVolume = source.volume;
    }
}
