// Stand-in for Unity's AudioSource/AudioClip/AudioListener, Animator and ParticleSystem; not the real Unity. Nothing sounds, no clip plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency == 0 ? 0 : (float)samples / frequency;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        bool playing;
        int startFrame, startSample;

        public bool isPlaying => playing;
        public void Play() => PlayDelayed(0);
        // plays from a position set while stopped; a playing source starts again from the beginning
        public void PlayDelayed(float delay)
        {
            if (playing) startSample = 0;
            playing = true;
            startFrame = Engine.frame + (int)(delay * 60);
        }
        public void Stop() { playing = false; startSample = 0; }
        public int timeSamples
        {
            get
            {
                if (!playing || clip == null || clip.samples == 0 || Engine.frame < startFrame) return 0;
                // The position comes from the frame count at 60 frames a second and wraps at the
                // clip's end, so a playing source never stops by itself. Unity follows the audio
                // clock and stops a non-looping clip at its end.
                return (int)(startSample + (long)(Engine.frame - startFrame) * clip.frequency / 60 % clip.samples);
            }
            set { startSample = value; startFrame = Engine.frame; }
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        public float speed = 1;

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        /// <summary>
        /// A trigger stays set until ResetTrigger, since no state machine consumes it as Unity's
        /// does.
        /// </summary>
        public void SetTrigger(string name) { if (name != null) parameters[name] = true; }
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => layerWeights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1 : 0;
        public void Rebind() { parameters.Clear(); layerWeights.Clear(); }
    }

    public class ParticleSystem : Component
    {
        float rate = 10, velocityX;
        bool playing = true;

        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void Clear() { }
        public void Simulate(float t, bool withChildren, bool restart) { }

        public struct MinMaxCurve
        {
            public float constantMax;
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rate
            {
                get => new MinMaxCurve { constantMax = system.rate };
                set => system.rate = value.constantMax;
            }
        }

        public struct VelocityOverLifetimeModule
        {
            internal ParticleSystem system;
            public MinMaxCurve x
            {
                get => new MinMaxCurve { constantMax = system.velocityX };
                set => system.velocityX = value.constantMax;
            }
        }

        public EmissionModule emission => new EmissionModule { system = this };
        public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule { system = this };
    }
}
