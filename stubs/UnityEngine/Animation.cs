// Stand-in for the Unity engine, written from what these scripts call: placeholder clips and
// sounds, each 3 s long at speed 1, played once.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueueMode { CompleteOthers, PlayNow }

    public sealed class AnimationState
    {
        public float speed = 1;
        internal string name;
        internal float time;
        internal bool playing;
    }

    public sealed class Animation : Component
    {
        internal const float Length = 3;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        readonly List<AnimationState> queue = new List<AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                // Any name gets a state made on first use, so every clip exists here. Unity gives
                // null for a clip the Animation does not have.
                if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState { name = name };
                return state;
            }
        }

        internal AnimationState playing
        {
            get
            {
                foreach (AnimationState state in states.Values) if (state.playing) return state;
                return null;
            }
        }

        public bool IsPlaying(string name)
        {
            return this[name].playing;
        }

        public void Stop()
        {
            queue.Clear();
            foreach (AnimationState state in states.Values) state.playing = false;
        }

        // Stops every other clip and the queue; a clip already playing is not rewound.
        public bool Play(string name)
        {
            AnimationState state = this[name];
            bool was = state.playing;
            Stop();
            if (was) state.playing = true;
            else Begin(state);
            // This is always true here, while Unity returns false when the clip is missing.
            return true;
        }

        public AnimationState PlayQueued(string name)
        {
            return PlayQueued(name, QueueMode.CompleteOthers);
        }

        // PlayNow stops the others and the queue; CompleteOthers waits for all before it to end.
        public AnimationState PlayQueued(string name, QueueMode mode)
        {
            AnimationState state = this[name];
            if (mode == QueueMode.PlayNow) Stop();
            if (playing == null) Begin(state);
            else if (!queue.Contains(state)) queue.Add(state);
            return state;
        }

        static void Begin(AnimationState state)
        {
            state.time = 0;
            state.playing = true;
        }

        internal void Run(float deltaTime)
        {
            AnimationState state = playing;
            if (state == null) return;
            state.time += deltaTime * state.speed;
            if (state.time < Length) return;
            state.playing = false;
            if (queue.Count == 0) return;
            Begin(queue[0]);
            queue.RemoveAt(0);
        }
    }

    public sealed class AudioSource : Component
    {
        float time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = true;
        }

        internal void Run(float deltaTime)
        {
            time += deltaTime;
            if (time >= Animation.Length) isPlaying = false;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual Vector3 extent { get { return new Vector3(1, 2, 1); } }

        internal bool Overlaps(Collider other)
        {
            // The box is axis-aligned and ignores rotation and scale, unlike Unity's colliders.
            Vector3 d = transform.position - other.transform.position, reach = (extent + other.extent) / 2;
            return System.Math.Abs(d.x) < reach.x && System.Math.Abs(d.y) < reach.y && System.Math.Abs(d.z) < reach.z;
        }
    }

    // Moves with no collision but the level's ground, which it stays on or above at height 0; its
    // bounds are a box 1 wide and 2 high about its position.
    public sealed class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            if (p.y < 0) p.y = 0;
            transform.position = p;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 extent { get { return size; } }
    }
}
