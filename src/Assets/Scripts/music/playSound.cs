/*
 * Plays sounds on its object. Start caches the first AudioSource for play and, if a flag is set,
 * an array for the indexed and random calls; getAllAudios takes precedence over the children flag.
 */
using UnityEngine;

public class playSound : MonoBehaviour {
	
	public bool getAllAudios;
	public bool getAllAudiosFromChildren;
	
	private AudioSource mySound;
	private AudioSource[] sounds;
	
	void Start () {
		mySound = GetComponent<AudioSource>();
		if(getAllAudios){
			sounds = GetComponents<AudioSource>();
		}else if(getAllAudiosFromChildren){
			sounds = GetComponentsInChildren<AudioSource>();	
		}

	}

    public void play()
    {
        mySound.Play();
    }

    public void playIndexed(int soundIndex)
    {
        sounds[soundIndex].Play();
    }

    public void playRandomChildrenSound()
    {
      int selectedSound = Random.Range(0, sounds.Length);
      sounds[selectedSound].Play(); 
    }
}
