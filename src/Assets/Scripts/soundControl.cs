/*
 * Static sound facade. Awake keeps the first soundControl as the shared instance and fills arrays
 * of AudioSources from each assigned group object. The static methods then play either a random
 * source from a group or one assigned source. Loops start at full volume and are stopped through
 * the fadeOut component instead of being cut off. Every static call goes through instance, so an
 * Awake must have run first.
 */
using UnityEngine;

public class soundControl : MonoBehaviour {
	private static soundControl instance;
	private fadeOut fade;
	
	public GameObject jumpSoundObject;
	private AudioSource[] jumpSounds;
	public GameObject slideSoundObject;
	private AudioSource[] slideSounds;
	public GameObject forwardJumpSoundObject;
	private AudioSource[] forwardJumpSounds;
	public GameObject goDownSoundObject;
	private AudioSource[] goDownSounds;
	public GameObject burnSoundObject;
	private AudioSource[] burnSounds;
	public GameObject tripSoundObject;
	private AudioSource[] tripSounds;
	public GameObject fallbackSoundObject;
	private AudioSource[] fallbackSounds;
	public GameObject celebrateSoundObject;
	private AudioSource[] celebrateSounds;
	

	public AudioSource leafLoop;
	public AudioSource vulcanoOut;
	public AudioSource letsGo;
	public AudioSource landing;
	
	private AudioSource[] flyFlaps;
	public AudioSource jetpackSound;
	
	public AudioSource explotionSound;
	
	public GameObject flyFlapsObject;
	
	public GameObject fruitsObject;
	private AudioSource[] fruitSounds;
		
	void Awake () {
		// Only the first object is kept, but every Awake writes into that instance, so a later
		// soundControl replaces the arrays with sources from its own groups.
		if (instance == null) {
			instance = this;
		}
		instance.fade = GetComponent<fadeOut> ();
		// Without a true argument, GetComponentsInChildren returns only active sources, including
		// any on the group object itself.
		instance.jumpSounds = jumpSoundObject.GetComponentsInChildren<AudioSource> ();
		instance.slideSounds = slideSoundObject.GetComponentsInChildren<AudioSource> ();
		instance.forwardJumpSounds = forwardJumpSoundObject.GetComponentsInChildren<AudioSource> ();
		instance.goDownSounds = goDownSoundObject.GetComponentsInChildren<AudioSource> ();
		instance.burnSounds = burnSoundObject.GetComponentsInChildren<AudioSource> ();
		instance.tripSounds = tripSoundObject.GetComponentsInChildren<AudioSource> ();
		instance.fallbackSounds = fallbackSoundObject.GetComponentsInChildren<AudioSource> ();
		instance.celebrateSounds = celebrateSoundObject.GetComponentsInChildren<AudioSource> ();
		instance.flyFlaps = flyFlapsObject.GetComponentsInChildren<AudioSource> ();
		instance.fruitSounds = fruitsObject.GetComponentsInChildren<AudioSource> ();
	}

	public static void playFruitSound() {
		playRandomSoundFrom (ref instance.fruitSounds);
	}
	
	public static void playJump() {
		playRandomSoundFrom (ref instance.jumpSounds);
	}
	
	public static void playSlide() {
		playRandomSoundFrom (ref instance.slideSounds);
	}
	public static void stopSlide() {
	}
	
	public static void playForwardJump() {
		playRandomSoundFrom (ref instance.forwardJumpSounds);
	}
	public static void playGoDown() {
	}
	public static void playRandomFlyFlap() {
		playRandomSoundFrom (ref instance.flyFlaps);
	}
	public static void playLeafLoop() {
		// Volume goes back to 1 before each start, because the stop path hands this source to
		// fadeOut.
		instance.leafLoop.volume = 1.0f;
		instance.leafLoop.Play ();
	}
	public static void stopLeafLoop() {
		instance.fade.fadeOutSource( ref instance.leafLoop, 0.07f);
	}
	
	public static void playJetPackLoop() {
		instance.jetpackSound.volume = 1.0f;
		instance.jetpackSound.Play ();	
	}
	public static void stopJetPackLoop() {
		instance.fade.fadeOutSource( ref instance.jetpackSound, 0.07f);
	}
	public static void playVulcanoOut() {
		instance.vulcanoOut.Play ();
	}
	public static void playLetsGo() {		
		instance.letsGo.Play ();
	}
	public static void playLanding() {
		instance.landing.Play ();
	}
	public static void playExplotion() {	
		instance.explotionSound.Play ();
	}
	public static void playBurnSound() {
		playRandomSoundFrom (ref instance.burnSounds);
	}
	public static void playTripSound() {
		playRandomSoundFrom (ref instance.tripSounds);
	}
	public static void playFallbackSound() {
		playRandomSoundFrom (ref instance.fallbackSounds);
	}

	public static void playCelebrateSound() {
		playRandomSoundFrom( ref instance.celebrateSounds );
	}
	
	private static void playRandomSoundFrom(ref AudioSource[] sounds) {
		// Integer Random.Range excludes the upper bound, so any source can be picked; an empty
		// group gives index 0 and throws.
		int randomSound = Random.Range (0, sounds.Length);
		// If the picked source is already playing, nothing plays on this call; no other source is
		// tried.
		if (!sounds [randomSound].isPlaying) {
			sounds [randomSound].Play ();
		}		
	}
}
