// Stand-in for the Unity engine: objects, their components and transforms. Engine sends their messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int made;
        internal readonly int id = ++made;
        internal bool destroyed;
        public string name;

        /// <summary>A destroyed object counts as null, as in Unity.</summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a || b ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => id;

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.destroys.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Copy(original, position, rotation);

        /// <summary>Every live component of type T in the scene, oldest first.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.SelectMany(o => o.components).OfType<T>().Where(c => c).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        internal bool kept;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            if (inScene) Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (inScene) Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T && c);

        /// <summary>The newest live object in the scene with the tag, or null; Unity promises no order.</summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).LastOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub: setting it sends no OnEnable or OnDisable message, unlike
        /// Unity, which sends them.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// A plain field in this stub: moving a parent does not move its children, and position
        /// stays in world units, unlike Unity, where children follow their parent. Engine reads it
        /// only to destroy children with their parent and to keep them through scene loads.
        /// </summary>
        public Transform parent;

        public Vector3 eulerAngles => rotation.eulerAngles;
    }
}
