// Stand-in for the Unity engine (not Unity itself): the engine's components and assets, holding
// their values; sound prints what it plays, and a CharacterController stops at the ground y = 0.
using System;

namespace UnityEngine
{
    public class Texture : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
        public Color color = new Color(1, 1, 1, 1);
        internal Material() { }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            mainTextureScale = source.mainTextureScale;
            color = source.color;
        }
    }

    [Serializable]
    public class GUIStyle
    {
        public string name;
    }

    public static class GUI
    {
        /// <summary>
        /// Records the box for the host and draws nothing, and the text argument is dropped, while
        /// Unity's GUI.Box draws the box with its text.
        /// </summary>
        public static void Box(Rect position, string text, GUIStyle style) => Engine.boxes.Add((position, style));
    }

    public class MeshRenderer : Component { public Material material; }
    public class TextMesh : Component { public string text; }
    public class Light : Behaviour { }
    public class ParticleSystem : Component { public bool enableEmission; }
    public class Rigidbody : Component { public Vector3 velocity, angularVelocity; }
    public class Animation : Component { }

    public class Camera : Behaviour
    {
        public float orthographicSize;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class GUIText : Behaviour
    {
        public string text;
        public Vector2 pixelOffset;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake;
        float level = 1;
        public bool isPlaying { get; private set; }

        public float volume
        {
            get => level;
            set
            {
                // Any value is stored as given, while Unity clamps an AudioSource volume to the
                // range 0 to 1.
                if (level != value) Engine.Print(FormattableString.Invariant($"volume {name} {value}"));
                level = value;
            }
        }

        public void Play()
        {
            isPlaying = true;
            Engine.Print("play " + name + ": " + clip?.name);
        }

        public void Stop()
        {
            if (isPlaying) Engine.Print("stop " + name);
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip) => Engine.Print("sound " + clip?.name);

        internal override void Switch(bool on)
        {
            if (!on) Stop();
            else if (playOnAwake) Play();
        }
    }

    public class Collider : Component { public bool isTrigger; }
    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float height = 2;
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            // Other colliders never stop the move, unlike Unity, which sweeps the controller
            // against them.
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    // Keeps the last trigger set as its state; there are no clips.
    public class Animator : Behaviour
    {
        internal string state = "";
        /// <summary>
        /// Ignores both arguments, while Unity sets the named Animator parameter.
        /// </summary>
        public void SetFloat(string name, float value) { }
        public void SetTrigger(string name) => state = name;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { nameHash = StringToHash("Base Layer." + state) };

        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name) hash = (hash ^ c) * 16777619;
            return (int)hash;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
}
