// A plain stand-in for Unity's engine, not the engine: the microphone, a device, which records the level
// that the start gives it, audio playback, and curves.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal float[] samples;
        internal int frequency;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        float playFrom = float.MaxValue;

        public void PlayDelayed(float delay)
        {
            playFrom = Time.time + delay;
        }

        /// <summary>
        /// The samples of the clip just played, the latest last; silence before the clip plays.
        /// </summary>
        public void GetOutputData(float[] samples, int channel)
        {
            int played = (int)(Math.Max(0, Time.time - playFrom) * clip.frequency);
            for (int i = 0; i < samples.Length; i++)
            {
                int at = played - samples.Length + i;
                samples[i] = at < 0 ? 0 : clip.samples[at % clip.samples.Length];
            }
        }
    }

    public static class Microphone
    {
        /// <summary>
        /// Set by the start: the level that the players whine at, 0 in silence.
        /// </summary>
        public static float level;

        static AudioClip recording;
        static int recorded;

        public static string[] devices => new[] { "Microphone" };

        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            minFreq = maxFreq = 44100;
        }

        /// <summary>
        /// A looping clip of lengthSec times frequency samples, which fills as frames pass.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            recording = new AudioClip { samples = new float[lengthSec * frequency], frequency = frequency };
            recorded = 0;
            return recording;
        }

        public static bool IsRecording(string deviceName)
        {
            return recording != null;
        }

        public static void End(string deviceName)
        {
            recording = null;
        }

        /// <summary>
        /// Each frame: the frame's samples of a 1 kHz whine at the level.
        /// </summary>
        internal static void Record()
        {
            for (int end = recorded + (int)(Time.deltaTime * recording?.frequency ?? 0); recorded < end; recorded++)
            {
                recording.samples[recorded % recording.samples.Length] = level * MathF.Sin(2 * MathF.PI * 1000 * recorded / recording.frequency);
            }
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        /// <summary>
        /// Linear between its keys; the first and last keys' values outside them.
        /// </summary>
        public float Evaluate(float time)
        {
            int i = Array.FindIndex(keys, k => k.time >= time);
            if (i <= 0)
            {
                return keys[i < 0 ? keys.Length - 1 : 0].value;
            }
            Keyframe a = keys[i - 1], b = keys[i];
            return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
        }
    }
}
