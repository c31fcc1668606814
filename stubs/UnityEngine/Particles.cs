// Stand-in for Unity's ParticleSystem: no particles are drawn; a system keeps its play time, which advances by
// deltaTime each frame (EngineHost.Tick) on an active object, and a non-looping system stops after its duration.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        static readonly List<ParticleSystem> running = new List<ParticleSystem>();

        public float duration = 5f;
        public bool loop = true;
        public bool playOnAwake = true;
        float time;
        bool playing;

        static ParticleSystem()
        {
            EngineHost.Tick += Advance;
        }

        public void Play(bool withChildren = true)
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
            time = 0f;
        }

        // Removes the live particles; there are none to remove.
        public void Clear()
        {
        }

        // Moves the system t seconds on (from its start when restart) and leaves it paused there.
        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
            playing = false;
        }

        void OnEnable()
        {
            running.Add(this);
            if (playOnAwake)
            {
                time = 0f;
                Play();
            }
        }

        void OnDisable() { running.Remove(this); }

        static void Advance(float deltaTime)
        {
            foreach (ParticleSystem ps in running.ToArray())
            {
                if (!ps.playing)
                {
                    continue;
                }
                ps.time += deltaTime;
                if (!ps.loop && ps.time >= ps.duration)
                {
                    ps.Stop();
                }
            }
        }
    }
}
