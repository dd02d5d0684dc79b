/*
 * Plays one background music loop at a time and crossfades between loops when the level type
 * changes. changeTrackTo picks the next AudioSource and starts it. The pick is a random child of
 * the matching level container, the intro clip, or a hat-specific loop the first time a non-intro
 * level starts. FixedUpdate then runs the fades that changeTrackTo switches on: it lowers
 * currentTrack until it stops, raises nextTrack up to bgMusicVolume, and promotes nextTrack to
 * currentTrack once the old track has stopped. Awake must run before changeTrackTo, because it
 * fills the loop arrays.
 */
using UnityEngine;

public class LoopSelector : MonoBehaviour
{
    public float bgMusicVolume;
    public AudioSource transition;
    public AudioSource introMusic;
    public GameObject vulcanLoopsObject;
    public GameObject rainforestLoopsObject;
    public GameObject roadsideLoopsObject;
    public GameObject deathLoopsObject;
    public royEquipment equipment;

    public AudioSource classyHatLoop;
    public AudioSource reggaeHatLoop;
    public AudioSource reggaetonHatLoop;
    public AudioSource sambaHatLoop;
    public AudioSource metalHatLoop;

    /// <summary>
    /// Filled in Awake from the AudioSource components under each container object; randomLoopFrom
    /// picks from these.
    /// </summary>
    private AudioSource[] vulcanoLoops;
    private AudioSource[] rainforestLoops;
    private AudioSource[] roadsideLoops;
    private AudioSource[] deathLoops;

    private AudioSource currentTrack;
    private AudioSource nextTrack;

    private LevelType currentLevelType;
    private bool fadeInNext;
    private bool fadeOutCurrent;
    /// <summary>
    /// Fraction of bgMusicVolume moved per fixed step. At 0.004 a full fade takes 250 fixed steps.
    /// changeTrackTo raises it to 0.008 (125 steps) for the death or post-intro switch, and it
    /// stays at that value for later fades.
    /// </summary>
    private float fadeStep;

    /// <summary>
    /// Set by the first non-intro change, so the hat loop replaces only that one change's music.
    /// </summary>
    private bool hatMusicPlayed = false;

	// Use this for initialization
    void Awake()
    {
        vulcanoLoops = vulcanLoopsObject.GetComponentsInChildren<AudioSource>();
        rainforestLoops = rainforestLoopsObject.GetComponentsInChildren<AudioSource>();
        roadsideLoops = roadsideLoopsObject.GetComponentsInChildren<AudioSource>();
        deathLoops = deathLoopsObject.GetComponentsInChildren<AudioSource>();
        fadeStep = 0.004f;
    }

	// Update is called once per frame
	void FixedUpdate ()
	{
        if (fadeOutCurrent && currentTrack != null)
        {
            // Steps scale with bgMusicVolume, so a fade lasts the same number of steps whatever
            // that volume is.
            currentTrack.volume -= fadeStep * bgMusicVolume;
            if (currentTrack.volume <= 0)
            {
                currentTrack.Stop();
                fadeOutCurrent = false;
            }
        }

        if (fadeInNext && nextTrack != null)
        {
            nextTrack.volume += fadeStep * bgMusicVolume;
            if (nextTrack.volume >= bgMusicVolume)
            {
                fadeInNext = false;
            }
        }
        else if (currentTrack != null && ! currentTrack.isPlaying && nextTrack != null)
        {
            currentTrack = nextTrack;
            nextTrack = null;
        }
	}

    public void changeTrackTo(LevelType type)
    {
        // Once death music has been chosen, every later request is ignored, so it is never
        // replaced.
        if (currentLevelType == LevelType.DEATH)
        {
            return;
        }

        // Read before currentLevelType is overwritten; leaving the intro skips the synced
        // crossfade below.
        bool prevTinIntro = currentLevelType == LevelType.INTRO;
        currentLevelType = type;

        //a track still fading in becomes the one that fades out
        if (nextTrack != null && nextTrack != currentTrack)
        {
            currentTrack.Stop();
            currentTrack = nextTrack;
        }

        // The transition sound starts one second later, and the old track fades out in
        // FixedUpdate.
        if (currentTrack != null && currentTrack.isPlaying)
        {
            transition.PlayDelayed(1);

            fadeOutCurrent = true;
        }

        //Change to hat music
        if (!hatMusicPlayed && type != LevelType.INTRO)
        {
            hatMusicPlayed = true;
            type = musicForHatInLevel(type);
        }

        switch (type)
        {
            case LevelType.VULCANO:
                {
                    nextTrack = randomLoopFrom(ref vulcanoLoops);
                    break;
                }
            case LevelType.RAINFOREST:
                {
                    nextTrack = randomLoopFrom(ref rainforestLoops);
                    break;
                }
            case LevelType.ROADSIDE:
                {
                    nextTrack = randomLoopFrom(ref roadsideLoops);
                    break;
                }
            case LevelType.DEATH:
                {
                    nextTrack = randomLoopFrom(ref deathLoops);
                    break;
                }
            case LevelType.INTRO:
                {
                    nextTrack = introMusic;
                    break;
                }
            case LevelType.CLASSY_HAT:
                {
                    nextTrack = classyHatLoop;
                    break;
                }
            case LevelType.REGGAE_HAT:
                {
                    nextTrack = reggaeHatLoop;
                    break;
                }
            case LevelType.REGGAETON_HAT:
                {
                    nextTrack = reggaetonHatLoop;
                    break;
                }
            case LevelType.SAMBA_HAT:
                {
                    nextTrack = sambaHatLoop;
                    break;
                }
            case LevelType.METAL_HAT:
                {
                    nextTrack = metalHatLoop;
                    break;
                }
            default:
                {
                    nextTrack = randomLoopFrom(ref vulcanoLoops);
                    break;
                }
        }

        //Song change
        if (currentTrack == null)
        {
            nextTrack.volume = bgMusicVolume;
            nextTrack.Play();
            currentTrack = nextTrack;
        }
        else
        {
            if (currentLevelType != LevelType.DEATH && !prevTinIntro)
            {
                // Keeps the new loop in step with the old one by starting at the same sample, but
                // only when the new clip is long enough to contain that position; otherwise its
                // position is left unchanged. It then rises from silence while the old one fades.
                if (nextTrack.clip.samples > currentTrack.timeSamples)
                {
                    nextTrack.timeSamples = currentTrack.timeSamples;
                }
                nextTrack.volume = 0;
            }
            else //Restart hard and loud just for the tear
            {
                nextTrack.volume = bgMusicVolume;
                fadeStep = 0.008f;
            }

            nextTrack.Play();
            // A track started at full volume ends its fade-in on the next fixed step.
            fadeInNext = true;
        }
    }

    private LevelType musicForHatInLevel(LevelType originalLevel)
    {
        // Maps the equipped hat id to its hat loop; any other hat keeps the level's own music.
        string actualHat = equipment.actualHat();
        switch (actualHat)
        {
            case "hat-classy":
                return LevelType.CLASSY_HAT;
            case "hat-rapper":
                return LevelType.REGGAETON_HAT;
            case "hat-miranda":
                return LevelType.SAMBA_HAT;
            case "hat-jamaican":
                return LevelType.REGGAE_HAT;
            case "hat-mvk":
                return LevelType.METAL_HAT;
            default:
                return originalLevel;
        }
    }

    private AudioSource randomLoopFrom(ref AudioSource[] loops)
    {
        // Integer Random.Range excludes the upper bound, so each index from 0 to Length-1 is
        // equally likely; the array must not be empty.
        int selectedLoop = Random.Range(0, loops.Length);
        return loops[selectedLoop];
    }
}
