/*
 * Mutes or unmutes all game audio through the global AudioListener volume. Sound counts as enabled
 * only at exactly 1, so toggling from any other level goes to full volume.
 */
using UnityEngine;

public class SoundManager
{
    public static void muteSound()
    {
        AudioListener.volume = 0f;
    }

    public static void enableSound()
    {
        AudioListener.volume = 1f;
    }

    public static bool isSoundEnabled()
    {
        return AudioListener.volume == 1f;
    }

    public static void toggleSound()
    {
        if (isSoundEnabled())
        {
            muteSound();
        }
        else
        {
            enableSound();
        }
    }
}
