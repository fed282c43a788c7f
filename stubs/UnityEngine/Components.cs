// Stand-in for the Unity engine, not Unity's code: the built-in components the game's scripts use.
// Physics, rendering and audio are data only: nothing moves, collides, draws or sounds by itself.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float drag;
        public float mass = 1;
        public bool isKinematic;
        public Vector2 centerOfMass;

        /// <summary>
        /// Velocity changes at once here by force times fixedDeltaTime over mass; Unity applies the
        /// force at the next physics step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
        public void AddTorque(float torque) => angularVelocity += torque * Time.fixedDeltaTime / mass;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds => new Bounds
        {
            center = transform.position,
            size = new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, 0)
        };
    }

    /// <summary>Made by the host where the physics would report a contact.</summary>
    public class Collision2D
    {
        public readonly GameObject gameObject;
        public readonly ContactPoint2D[] contacts;

        public Collision2D(GameObject other, Vector2 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { point = point } };
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    /// <summary>No controller asset: states change only through Play.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<int, string> states = new Dictionary<int, string>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void Play(string stateName, int layer = 0) => states[layer] = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo(states.TryGetValue(layerIndex, out string state) ? state : "");
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        /// <summary>
        /// Only the exact name given to Play matches here, while Unity also accepts the
        /// layer-qualified path.
        /// </summary>
        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
    }

    public class TrailRenderer : Component
    {
        public string sortingLayerName = "Default";
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class CanvasGroup : Component
    {
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class RectTransform : Component
    {
        public Vector2 offsetMin, offsetMax;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed screen size here; Unity reports the actual display or window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    /// <summary>Orthographic only.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            return transform.position + new Vector3((position.x / Screen.width * 2 - 1) * halfWidth,
                (position.y / Screen.height * 2 - 1) * orthographicSize, position.z);
        }
    }
}
