// Stand-in for the Unity engine: the animator, sprites, audio, cameras and 2D physics. The
// animator's controller asset is replaced by a starting state, transitions and animation events
// that the host gives each animator.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public bool keepAnimatorControllerStateOnDisable;
        string state, startState;
        Dictionary<string, object> values = new Dictionary<string, object>();
        List<string> triggers = new List<string>();
        List<(string parameter, object value, string state, string from)> transitions = new List<(string, object, string, string)>();
        List<(string state, float time, string message)> events = new List<(string, float, string)>();
        List<(string message, double due)> pending = new List<(string, double)>();

        /// <summary>Host: the controller's starting state.</summary>
        public Animator Starts(string startingState)
        {
            state = startState = startingState;
            return this;
        }

        /// <summary>Host: when the parameter has the value (a trigger: is set), the animator enters the state, from any state or the one given.</summary>
        public Animator When(string parameter, object value, string toState, string fromState = null)
        {
            transitions.Add((parameter, value, toState, fromState));
            return this;
        }

        /// <summary>Host: an animation event, sent to the scripts of this object seconds after entering the state.</summary>
        public Animator After(string inState, float seconds, string message)
        {
            events.Add((inState, seconds, message));
            return this;
        }

        public bool GetBool(string name) => values.TryGetValue(name, out object v) && v is true;
        public void SetBool(string name, bool value) => Set(name, value);
        public void SetInteger(string name, int value) => Set(name, value);
        public void SetFloat(string name, float value) => values[name] = value;

        public void SetTrigger(string name)
        {
            if (!triggers.Contains(name))
                triggers.Add(name);
            Set(name, true);
        }

        public void ResetTrigger(string name) => Set(name, false);

        void Set(string name, object value)
        {
            if (!values.TryGetValue(name, out object old) || !old.Equals(value))
                Engine.Print($"{this.name}: {name} = {value}");
            values[name] = value;
        }

        /// <summary>
        /// layerIndex is ignored in this stub, which keeps a single state. Unity returns the state
        /// of the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

        internal void Tick()
        {
            foreach (var t in transitions)
            {
                values.TryGetValue(t.parameter, out object value);
                if (t.state == state || (t.from != null && t.from != state) || !(value ?? (t.value is bool ? false : 0)).Equals(t.value))
                    continue;
                if (triggers.Contains(t.parameter))
                    values[t.parameter] = false;
                state = t.state;
                Engine.Print($"{name}: state {state}");
                pending = events.Where(e => e.state == state).Select(e => (e.message, Engine.time + e.time)).ToList();
                break;
            }
            foreach (var e in pending.Where(e => Engine.time + 1e-6 >= e.due).ToList())
            {
                pending.Remove(e);
                Engine.Print($"{name}: event {e.message}");
                var receivers = GetComponents<MonoBehaviour>().Where(b => MonoBehaviour.Find(b.GetType(), e.message) != null).ToList();
                if (receivers.Count == 0)
                    Engine.Error($"animation event '{e.message}' on {name} has no receiver");
                foreach (MonoBehaviour receiver in receivers)
                    receiver.Send(e.message);
            }
        }

        internal override void Stopped()
        {
            if (keepAnimatorControllerStateOnDisable)
                return;
            values.Clear();
            pending.Clear();
            state = startState;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) => this.state = state;
        public bool IsName(string name) => state == name;
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Unity's Sprite has no public constructor; sprites come from assets or from
        /// Sprite.Create. Here a name alone makes one.
        /// </summary>
        public Sprite(string name) => this.name = name;
    }

    public class SpriteRenderer : Component
    {
        bool shown = true;
        Sprite current;

        public bool enabled
        {
            get => shown;
            set
            {
                if (shown != value)
                    Engine.Print($"{name}: sprite {(value ? "shown" : "hidden")}");
                shown = value;
            }
        }

        public Sprite sprite
        {
            get => current;
            set
            {
                if (current != value)
                    Engine.Print($"{name}: sprite {value?.name}");
                current = value;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Print($"{name}: audio played");
        }

        public void Stop()
        {
            isPlaying = false;
            Engine.Print($"{name}: audio stopped");
        }
    }

    public class Camera : Behaviour { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, drag;
        Vector2 force;

        /// <summary>A force over the next fixed step.</summary>
        public void AddForce(Vector2 force) => this.force += force;

        internal void Step()
        {
            velocity = (velocity + force * (Time.fixedDeltaTime / mass)) * (1 / (1 + drag * Time.fixedDeltaTime));
            force = Vector2.zero;
            transform.position += (Vector3)velocity * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal virtual Vector2 Size => Vector2.zero;

        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position + (Vector3)offset, b = other.transform.position + (Vector3)other.offset;
            return Mathf.Abs(a.x - b.x) < (Size.x + other.Size.x) / 2 && Mathf.Abs(a.y - b.y) < (Size.y + other.Size.y) / 2;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }
}
