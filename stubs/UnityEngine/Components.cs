// Stand-in for the Unity engine: cameras, renderers, particles, sounds and canvas groups. Nothing is drawn and nothing
// sounds; each keeps the state that a player would see or hear, for the host to read.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The enabled camera on an object tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        /// <summary>For an orthographic camera, from screen pixels (origin bottom left) to world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x * 2 / Screen.width - 1) * halfWidth,
                c.y + (position.y * 2 / Screen.height - 1) * halfHeight, c.z + position.z);
        }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = new Color(1, 1, 1, 1);
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    /// <summary>A blank placeholder clip; a one-shot of it plays for its length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;
        float oneShotEnd;

        public bool isPlaying => playing || Time.time < oneShotEnd;

        public void Play() => playing = true;
        public void PlayOneShot(AudioClip clip) => oneShotEnd = System.Math.Max(oneShotEnd, Time.time + (clip ? clip.length : 0));
    }

    public class CanvasGroup : Component
    {
        float a = 1f;
        public bool blocksRaycasts = true;

        /// <summary>Kept within 0-1.</summary>
        public float alpha { get => a; set => a = Mathf.Clamp(value, 0, 1); }
    }
}
