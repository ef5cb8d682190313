// Stand-in for the engine's AudioSource mute and stereo pan (used by the game's sound setting).
namespace UnityEngine
{
    public partial class AudioSource
    {
        public bool mute;
        public float panStereo;
    }
}
