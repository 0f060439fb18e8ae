// A plain stand-in for Unity's engine, not the engine: particle systems, which keep the count of
// particles emitted and whether they play; nothing is drawn, since the renderer is not rebuilt.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }
        public bool isPlaying { get; private set; }

        public void Emit(int count)
        {
            particleCount += count;
        }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
