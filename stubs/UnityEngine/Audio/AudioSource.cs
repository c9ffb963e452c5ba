// Stand-in for UnityEngine.AudioClip and AudioSource: nothing is heard. A source holds its values;
// Play runs the clip's time on the frame loop (unscaled, times pitch) and stops at the clip's end
// unless it loops; playOnAwake plays when the source is enabled, and disabling stops it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] private float m_Length;

        /// <summary>Seconds; 0 for a clip of unknown length, which plays until stopped.</summary>
        public float length => m_Length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public class AudioSource : Behaviour
    {
        private static readonly List<AudioSource> sources = new List<AudioSource>();

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;

        [NonSerialized] private bool playing;
        [NonSerialized] private float playTime;
        [NonSerialized] private AudioClip oneShot;

        static AudioSource()
        {
            Engine.FrameUpdate += AdvanceAll;
            Engine.Resetting += sources.Clear;
        }

        public AudioSource()
        {
            sources.Add(this);
        }

        public bool isPlaying => playing;

        public float time => playTime;

        /// <summary>The clip of the last PlayOneShot (stand-in only, for the player program to print).</summary>
        public AudioClip lastOneShot => oneShot;

        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            playing = clip != null;
            playTime = 0f;
        }

        public void Stop()
        {
            playing = false;
            playTime = 0f;
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null && isActiveAndEnabled)
            {
                oneShot = clip;
            }
        }

        private void OnEnable()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        private void OnDisable() => Stop();

        private static void AdvanceAll()
        {
            sources.RemoveAll(s => s.isDestroyed);
            foreach (AudioSource source in sources.ToArray())
            {
                if (!source.isPlaying)
                {
                    continue;
                }
                source.playTime += Time.unscaledDeltaTime * Math.Abs(source.pitch);
                float length = source.clip != null ? source.clip.length : 0f;
                if (length > 0f && source.playTime >= length)
                {
                    if (source.loop)
                    {
                        source.playTime %= length;
                    }
                    else
                    {
                        source.Stop();
                    }
                }
            }
        }
    }
}
