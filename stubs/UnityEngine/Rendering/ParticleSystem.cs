// Stand-in for UnityEngine.ParticleSystem: holds whether it plays and emits. No particles exist.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [NonSerialized] private bool playing;
        [NonSerialized] private bool emitting;

        public bool isPlaying => playing;

        public bool isEmitting => emitting;

        public void Play()
        {
            playing = true;
            emitting = true;
        }

        public void Stop()
        {
            playing = false;
            emitting = false;
        }
    }
}
