// Stand-in for Unity's audio: AudioSource, AudioClip, AudioListener. There is no sound; a clip is a blank placeholder
// of AudioClip.BlankLength seconds, and a playing source advances by real time each frame (EngineHost.Tick) while it
// is enabled on an active object, finishing at the clip's end unless it loops.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal const float BlankLength = 1f;

        public float length { get { return BlankLength; } }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> running = new List<AudioSource>();

        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        float time;
        bool playing;

        static AudioSource()
        {
            EngineHost.Tick += Advance;
        }

        public bool isPlaying { get { return playing; } }

        // Starts the clip again when it is playing; after Pause it goes on from where it stood.
        public void Play()
        {
            if (clip != null && isActiveAndEnabled)
            {
                if (playing)
                {
                    time = 0f;
                }
                playing = true;
            }
        }

        // Keeps the play position for the next Play.
        public void Pause()
        {
            playing = false;
        }

        public void Stop()
        {
            playing = false;
            time = 0f;
        }

        void OnEnable() { running.Add(this); }

        void OnDisable()
        {
            running.Remove(this);
            Stop();
        }

        // Sound plays on real time, whatever the time scale.
        static void Advance(float deltaTime)
        {
            foreach (AudioSource source in running.ToArray())
            {
                if (!source.playing)
                {
                    continue;
                }
                source.time += Time.unscaledDeltaTime;
                if (source.time >= source.clip.length)
                {
                    if (source.loop)
                    {
                        source.time -= source.clip.length;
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
