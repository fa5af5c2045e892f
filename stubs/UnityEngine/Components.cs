// Stand-in for the Unity engine: no rendering, only what the game's scripts, the example and the tests call.
// Plain physics (boxes, triggers, walls), the animator's bools, the camera's size and timed audio.
namespace UnityEngine
{
    /// <summary>Every collider is a box: a centre offset and a size.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Vector3 size = new(1, 1, 1);

        internal bool Contains(Vector3 point)
        {
            var d = point - (transform.position + center);
            return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
        }
    }

    public class BoxCollider : Collider { }

    public class CapsuleCollider : Collider { }

    /// <summary>No gravity; MovePosition does not enter a wall (an enabled non-trigger collider) it is not already in.</summary>
    public class Rigidbody : Component
    {
        public Vector3 position { get => transform.position; set => transform.position = value; }

        public void MovePosition(Vector3 target)
        {
            if (!Engine.All<Collider>().Any(c => c.enabled && !c.isTrigger && c.gameObject != gameObject && c.Contains(target) && !c.Contains(position)))
                position = target;
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<int, bool> _bools;

        public static int StringToHash(string name) => name.GetHashCode();
        public void SetBool(int id, bool value) => (_bools ??= new())[id] = value;
        public bool GetBool(string name) => _bools != null && _bools.GetValueOrDefault(StringToHash(name));
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    /// <summary>A silent clip: a name and a length.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new() { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays for the clip's length (for ever with loop); each play prints one line: the speaker.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private float _time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            _time = 0;
            isPlaying = clip != null;
            Speak(clip);
        }

        public void PlayOneShot(AudioClip oneShot) => Speak(oneShot);

        public void Stop() => isPlaying = false;

        private void Speak(AudioClip played) => Console.WriteLine($"[speaker] {name}: {played?.name}");

        internal void Advance(float deltaTime)
        {
            _time += deltaTime;
            if (!loop && _time >= clip?.length) isPlaying = false;
        }
    }
}
