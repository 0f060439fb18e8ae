// A plain stand-in for Unity's engine, not the engine: the microphone, a device, and audio playback.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void PlayDelayed(float delay)
        {
        }

        public void GetOutputData(float[] samples, int channel)
        {
        }
    }

    public static class Microphone
    {
        public static string[] devices => new string[0];

        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            minFreq = maxFreq = 0;
        }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            return null;
        }

        public static bool IsRecording(string deviceName)
        {
            return false;
        }

        public static void End(string deviceName)
        {
        }
    }

    public class AnimationCurve
    {
        public float Evaluate(float time)
        {
            return 0;
        }
    }
}
