// Stand-in for the Unity engine's video audio-track mute, used by the promotion video player.
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public partial class VideoPlayer
    {
        readonly HashSet<ushort> mutedTracks = new HashSet<ushort>();

        public void SetDirectAudioMute(ushort trackIndex, bool mute)
        {
            if (mute) mutedTracks.Add(trackIndex); else mutedTracks.Remove(trackIndex);
        }

        public bool GetDirectAudioMute(ushort trackIndex) { return mutedTracks.Contains(trackIndex); }
    }
}
