using UnityEngine;
using UnityEngine.Video;

namespace PromotSystem
{
    /// <summary>
    /// Plays promotion videos from files through its VideoPlayer.
    /// </summary>
    public class PromotVideoPlayer : MonoBehaviour
    {
        public VideoPlayer videoPlayer;

        /// <summary>
        /// Mutes or unmutes the player's audio track.
        /// </summary>
        public static void SetMute(VideoPlayer player, bool mute)
        {
            player.SetDirectAudioMute(0, mute);
        }

        public static bool GetMute(VideoPlayer player)
        {
            return player.GetDirectAudioMute(0);
        }

        /// <summary>
        /// Plays the video at this file path.
        /// </summary>
        public void SetVideoFilePath(string path)
        {
            if (videoPlayer == null)
                videoPlayer = GetComponent<VideoPlayer>();
            videoPlayer.url = path;
            videoPlayer.Play();
        }
    }
}
