// Stand-in for the Unity engine: a sound source that prints what it plays.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Prints each sound that it plays; it is playing for the clip's length, or until Stop when it
    /// loops.
    /// </summary>
    public class AudioSource : Behaviour
    {
        private float _playingUntil;

        public AudioClip clip;
        public bool loop;

        public bool isPlaying => Time.time < _playingUntil;

        public void Play()
        {
            if (Print(clip))
            {
                _playingUntil = loop ? float.PositiveInfinity : Time.time + clip.length;
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (Print(clip))
            {
                _playingUntil = Mathf.Max(_playingUntil, Time.time + clip.length);
            }
        }

        public void Stop()
        {
            _playingUntil = 0;
        }

        private static bool Print(AudioClip clip)
        {
            if (clip)
            {
                Console.WriteLine($"sound: {clip.name}");
            }

            return clip;
        }
    }
}
