// Stand-in for Unity's AudioSource and AudioClip: clips are blank; playing only records state.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        [NonSerialized] bool m_playing;
        [NonSerialized] double m_started;
        [NonSerialized] internal AudioClip lastOneShot;

        // Playing until Stop, or until the clip's length has passed when not looping.
        public bool isPlaying { get { return m_playing && (loop || Time.s_realtime - m_started < (clip != null ? clip.length : 0f)); } }
        public void Play() { m_playing = true; m_started = Time.s_realtime; }
        public void Stop() { m_playing = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
    }
}
