// Stand-in for Unity's legacy animation: Animation, AnimationState, AnimationClip, WrapMode. There is no art, so every
// clip is blank and lasts AnimationClip.BlankLength seconds; a state answers for any name. Playing states advance by
// deltaTime * speed each frame (EngineHost.Tick) while the component is enabled on an active object; Once clips stop
// and rewind at their end.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2 }

    public class AnimationClip : Object
    {
        internal const float BlankLength = 1f;

        public float length { get { return BlankLength; } }
    }

    public class AnimationState
    {
        internal bool playing;
        internal readonly AnimationClip clip;
        public float speed = 1f;
        public float time;
        public WrapMode wrapMode;

        internal AnimationState(AnimationClip clip)
        {
            this.clip = clip;
        }

        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }
        public float normalizedTime { get { return time / length; } set { time = value * length; } }
    }

    public class Animation : Behaviour
    {
        static readonly List<Animation> running = new List<Animation>();

        Dictionary<string, AnimationState> states;
        AnimationClip m_Clip;

        static Animation()
        {
            EngineHost.Tick += Advance;
        }

        // The default clip: a blank one named after the object.
        public AnimationClip clip
        {
            get { return m_Clip ?? (m_Clip = this[name].clip); }
        }

        public AnimationState this[string name]
        {
            get
            {
                if (states == null)
                {
                    states = new Dictionary<string, AnimationState>();
                }
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    AnimationClip blank = new AnimationClip();
                    blank.name = name;
                    states[name] = state = new AnimationState(blank);
                }
                return state;
            }
        }

        public AnimationClip GetClip(string name) { return this[name].clip; }

        public bool isPlaying
        {
            get
            {
                if (states != null)
                {
                    foreach (AnimationState state in states.Values)
                    {
                        if (state.playing)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public bool IsPlaying(string name) { return this[name].playing; }

        public void Play() { Play(clip.name); }

        // Stops the other states and plays this one from where it stands (a stopped state stands at its start).
        public void Play(string animation)
        {
            AnimationState state = this[animation];
            foreach (AnimationState other in states.Values)
            {
                if (other != state && other.playing)
                {
                    other.playing = false;
                    other.time = 0f;
                }
            }
            state.playing = true;
        }

        public void Stop()
        {
            if (states == null)
            {
                return;
            }
            foreach (AnimationState state in states.Values)
            {
                state.playing = false;
                state.time = 0f;
            }
        }

        // Applies the states' poses at their times; blank clips carry no curves, so there is nothing to move.
        public void Sample()
        {
        }

        void OnEnable() { running.Add(this); }

        void OnDisable() { running.Remove(this); }

        static void Advance(float deltaTime)
        {
            foreach (Animation anim in running.ToArray())
            {
                if (anim.states == null)
                {
                    continue;
                }
                foreach (AnimationState state in anim.states.Values)
                {
                    if (!state.playing)
                    {
                        continue;
                    }
                    state.time += deltaTime * state.speed;
                    if (state.wrapMode != WrapMode.Loop && state.time >= state.length)
                    {
                        state.playing = false;
                        state.time = 0f;
                    }
                }
            }
        }
    }
}
