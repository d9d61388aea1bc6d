// Stand-in for the Unity engine's parts: physics bodies and colliders (no simulation: the host
// delivers contacts), Animator (parameters and triggers; the state is set with Play by a controller),
// renderers, cameras, GUITexture, audio (printed), Sprite and the UI Text and Image.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Acceleration, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        /// <summary>Nothing is simulated: a force is only kept as the body's velocity.</summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
        public void AddRelativeForce(float x, float y, float z, ForceMode mode) { velocity += transform.rotation * new Vector3(x, y, z); }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public Collision(GameObject other, Vector3 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = point } };
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        public AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> ints;
        public string state = "Idle";
        public string lastTrigger;

        public void SetTrigger(string name) { lastTrigger = name; }
        public void SetInteger(string name, int value) { (ints = ints ?? new Dictionary<string, int>())[name] = value; }
        public int GetInteger(string name) { int v; return ints != null && ints.TryGetValue(name, out v) ? v : 0; }
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>Stands for the colour of the renderer's material.</summary>
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

        /// <summary>The inset placed at the object's viewport position.</summary>
        public Rect GetScreenRect()
        {
            var p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Engine.Log("[Audio] " + (clip ? clip.name : "no clip") + (AudioListener.volume > 0 ? string.Empty : " (muted)"));
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}
