// Stand-in for the audio library: one AudioSource per sound group under a "MasterAudio" object; plays are logged.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    /// <summary>What a play call did: AudioSource is the group's source, null for an empty group name.</summary>
    public partial class PlaySoundResult
    {
        public AudioSource AudioSource;
    }

    public partial class MasterAudio : MonoBehaviour
    {
        static MasterAudio instance;
        static readonly Dictionary<string, AudioSource> groups = new Dictionary<string, AudioSource>();
        static readonly Dictionary<AudioSource, Transform> follow = new Dictionary<AudioSource, Transform>();
        static readonly Dictionary<AudioSource, int> playVersion = new Dictionary<AudioSource, int>();

        static MasterAudio() { Host.OnReset += Clear; }

        static void Clear() { instance = null; groups.Clear(); follow.Clear(); playVersion.Clear(); }

        /// <summary>The group's AudioSource (a child named after the group), made on first use.</summary>
        static AudioSource Group(string sType)
        {
            if (instance == null)
            {
                Clear();
                instance = new GameObject("MasterAudio").AddComponent<MasterAudio>();
                DontDestroyOnLoad(instance.gameObject);
            }
            if (!groups.TryGetValue(sType, out var src) || src == null)
            {
                var go = new GameObject(sType);
                go.transform.SetParent(instance.transform, false);
                groups[sType] = src = go.AddComponent<AudioSource>();
            }
            return src;
        }

        /// <summary>Plays the group's source at the given volume (0..1) and pitch (default 1), after delaySoundTime seconds (scaled time) if set.</summary>
        public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float pitch = 1f, float delaySoundTime = 0f)
            => Play(sType, volumePercentage, pitch, delaySoundTime, null);

        /// <summary>As PlaySound, with the group's source kept at sourceTrans's position each frame until stopped.</summary>
        public static PlaySoundResult PlaySound3DFollowTransform(string sType, Transform sourceTrans, float volumePercentage = 1f, float pitch = 1f, float delaySoundTime = 0f)
            => Play(sType, volumePercentage, pitch, delaySoundTime, sourceTrans);

        /// <summary>Stops the group's source (and a pending delayed play).</summary>
        public static void StopAllOfSound(string sType)
        {
            if (string.IsNullOrEmpty(sType) || !groups.TryGetValue(sType, out var src) || src == null) return;
            follow.Remove(src);
            playVersion.TryGetValue(src, out var v);
            playVersion[src] = v + 1;
            src.Stop();
        }

        static PlaySoundResult Play(string sType, float volume, float pitch, float delay, Transform target)
        {
            if (string.IsNullOrEmpty(sType))
            {
                Debug.Log("MasterAudio: no sound group name given.");
                return new PlaySoundResult();
            }
            var src = Group(sType);
            src.volume = volume;
            src.pitch = pitch;
            follow.Remove(src);
            if (target != null)
            {
                follow[src] = target;
                src.transform.position = target.position;
            }
            playVersion.TryGetValue(src, out var v);
            playVersion[src] = ++v;
            if (delay > 0f) instance.StartCoroutine(PlayLater(src, sType, delay, v));
            else Begin(src, sType);
            return new PlaySoundResult { AudioSource = src };
        }

        static IEnumerator PlayLater(AudioSource src, string sType, float delay, int version)
        {
            yield return new WaitForSeconds(delay);
            if (src != null && playVersion.TryGetValue(src, out var v) && v == version) Begin(src, sType);
        }

        static void Begin(AudioSource src, string sType)
        {
            Debug.Log("MasterAudio: play sound group '" + sType + "'");
            src.Play();
        }

        void Update()
        {
            foreach (var pair in new List<KeyValuePair<AudioSource, Transform>>(follow))
            {
                if (pair.Key == null || pair.Value == null) follow.Remove(pair.Key);
                else pair.Key.transform.position = pair.Value.position;
            }
        }
    }
}
