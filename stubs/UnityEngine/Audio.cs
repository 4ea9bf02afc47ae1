// Stand-in for the Unity engine: audio through a device with no output. Each Play writes a line
// naming the clip, volume and pitch, so that a run shows what would be heard.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds.</summary>
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        [NonSerialized] bool playing;
        [NonSerialized] float playedAt;

        public bool isPlaying
        {
            get { return playing && (loop || Time.time - playedAt < clip.length / pitch); }
        }

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
            Console.WriteLine("[sound] {0} volume {1:0.##} pitch {2:0.##}{3}", clip.name, volume, pitch, loop ? " loop" : "");
        }

        public void Stop() { playing = false; }
    }
}
