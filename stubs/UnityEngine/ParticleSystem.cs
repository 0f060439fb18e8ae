// A plain stand-in for Unity's engine, not the engine: particle systems, with nothing drawn.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Emit(int count)
        {
        }

        public void Play()
        {
        }
    }
}
