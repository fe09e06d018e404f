// Stand-in for Unity's camera, audio, renderers, animator and their assets (Sprite, Material,
// AudioClip). Nothing is drawn or heard: each keeps the state that scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public const float screenWidth = 1920, screenHeight = 1080;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (var o in Host.objects)
                    if (o.CompareTag("MainCamera") && o.activeInHierarchy && o.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        /// <summary>
        /// In this stub the screen is fixed at 1920×1080 and the mapping is purely orthographic.
        /// Unity uses the real screen size and the camera's projection and rotation.
        /// </summary>
        float UnitsPerPixel => 2 * orthographicSize / screenHeight;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3(p.x + (position.x - screenWidth / 2) * UnitsPerPixel, p.y + (position.y - screenHeight / 2) * UnitsPerPixel, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3((position.x - p.x) / UnitsPerPixel + screenWidth / 2, (position.y - p.y) / UnitsPerPixel + screenHeight / 2, position.z - p.z);
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float playedAt = float.NegativeInfinity;

        public bool isPlaying => clip != null && Time.time - playedAt < clip.length;
        public void Play() => playedAt = Time.time;
        public void Stop() => playedAt = float.NegativeInfinity;
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(string name) { this.name = name; }
        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out var v) ? v : 0f;

        internal override Object CopyAsset()
        {
            var copy = (Material)base.CopyAsset();
            copy.floats = new Dictionary<string, float>(floats);
            return copy;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class Animator : Behaviour { }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
