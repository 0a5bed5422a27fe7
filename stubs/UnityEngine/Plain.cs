// Stand-in for the Unity engine's effect and physics components: plain objects that hold their
// values and draw or simulate nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct EmissionModule
        {
            internal ParticleSystem owner;
            public MinMaxCurve rateOverTime { get { return owner.mRate; } set { owner.mRate = value; } }
        }

        MinMaxCurve mRate = 10f;
        bool mPlaying;

        public bool isPlaying { get { return mPlaying; } }
        public EmissionModule emission { get { return new EmissionModule { owner = this }; } }
        public void Play() { mPlaying = true; }
        public void Play(bool withChildren) { mPlaying = true; }
        public void Stop() { mPlaying = false; }
        public void Stop(bool withChildren) { mPlaying = false; }
        public void Simulate(float t) { }
    }
}
