/*
 * Plays enemy sounds through static methods backed by one shared instance. Awake stores the first
 * instance and fills its four arrays with the AudioSources under the assigned containers. Each
 * play call picks one source at random, moves it to the given position and plays it.
 */
using UnityEngine;

public class badGuySoundControl : MonoBehaviour
{
    public GameObject firebeingsJumpersObject;
    public GameObject megaFirebeingObject;
    public GameObject endLaughObject;
    public GameObject firebeingChant;

    private AudioSource[] jumpersSounds;
    private AudioSource[] megaFirebeingSounds;
    private AudioSource[] endLaughSounds;
    private AudioSource[] firebeingChantSounds;

    private static badGuySoundControl instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // These assignments go to the stored instance, so a later component's Awake replaces the
        // first instance's arrays with its own sources.
        instance.jumpersSounds = firebeingsJumpersObject.GetComponentsInChildren<AudioSource>();
        instance.megaFirebeingSounds = megaFirebeingObject.GetComponentsInChildren<AudioSource>();
        instance.endLaughSounds = endLaughObject.GetComponentsInChildren<AudioSource>();
        instance.firebeingChantSounds = firebeingChant.GetComponentsInChildren<AudioSource>();
    }

    public static void playFirebeingJumperSound(Vector3 position)
    {
        playRandomSoundFrom(ref instance.jumpersSounds, position);
    }

    public static void playMegaFirebeingSound(Vector3 position)
    {
        playRandomSoundFrom(ref instance.megaFirebeingSounds, position);
    }

    public static void playEndLaughSound()
    {
        playRandomSoundFrom(ref instance.endLaughSounds, Vector3.zero);
    }

    public static void playFirebeingChantSound(Vector3 position)
    {
        playRandomSoundFrom(ref instance.firebeingChantSounds, position);
    }

    private static void playRandomSoundFrom(ref AudioSource[] sounds, Vector3 position)
    {
        int select = Random.Range(0, sounds.Length);
        // If the randomly picked source is already playing, the call does nothing; no other source
        // is tried.
        if (!sounds[select].isPlaying)
        {
            sounds[select].transform.position = position;
            sounds[select].Play();
        }
    }
}
