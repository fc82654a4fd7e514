// Stand-in for the Unity engine, not a rebuild: the object, component and transform tree and the
// MonoBehaviour life cycle, as far as the game's scripts use them. EngineHost drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        // 已销毁的对象与null相等
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // 帧末销毁
        public static void Destroy(Object obj)
        {
            if (obj != null && !EngineHost.toDestroy.Contains(obj))
            {
                EngineHost.toDestroy.Add(obj);
            }
        }

        // 复制整棵节点树及其组件
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = CloneTree(original, parent);
            clone.name = original.name + "(Clone)";
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent)
        {
            GameObject clone = new GameObject(original.name, original.transform.GetType());
            clone.SetActive(false);
            clone.transform.SetParent(parent, false);
            clone.transform.localPosition = original.transform.localPosition;
            if (original.transform is RectTransform rect)
            {
                ((RectTransform)clone.transform).sizeDelta = rect.sizeDelta;
            }
            foreach (Component comp in original.components.Skip(1))
            {
                // Fields are copied shallowly, so lists and other references are shared with the
                // original. References to nodes inside the copied tree still point at the
                // original, whereas Unity copies serialized data and remaps such references to the
                // clone.
                Component copy = (Component)comp.MemberwiseClone();
                copy.gameObject = clone;
                if (copy is MonoBehaviour mb)
                {
                    mb.isAwake = mb.isEnabled = mb.isStarted = false;
                }
                clone.components.Add(copy);
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, clone.transform);
            }
            clone.SetActive(original.activeSelf);
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return EngineHost.objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Activator.CreateInstance(transformType);
            transform.gameObject = this;
            this.components.Add(transform);
            EngineHost.objects.Add(this);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        // 场景外的资源对象(预设体)
        internal static GameObject CreateAsset(string name)
        {
            GameObject asset = new GameObject(name, typeof(RectTransform));
            EngineHost.objects.Remove(asset);
            return asset;
        }

        public static GameObject Find(string name)
        {
            // Only exact names are matched; Unity also accepts a path with slashes.
            return EngineHost.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public Component AddComponent(Type type)
        {
            Component comp = (Component)Activator.CreateInstance(type, true);
            comp.gameObject = this;
            components.Add(comp);
            if (activeInHierarchy && EngineHost.objects.Contains(this))
            {
                EngineHost.Enable(comp, true);
            }
            return comp;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy && EngineHost.objects.Contains(this))
            {
                EngineHost.Propagate(this, activeInHierarchy);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// There is no enabled property here, so a script cannot switch a behaviour on or off as in
    /// Unity; only SetActive on its object changes that.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool isAwake;
        internal bool isEnabled;
        internal bool isStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }

        /// <summary>
        /// The position is read-only and is a plain sum of local offsets up the tree, with no
        /// rotation or scale; Unity's position can also be set.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string n)
        {
            // Only direct children are matched, by exact name; Unity's Transform.Find also follows
            // paths such as "a/b".
            return children.FirstOrDefault(child => child.name == n);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                localPosition = parent == null ? world : world - parent.position;
            }
            if (wasActive != gameObject.activeInHierarchy && EngineHost.objects.Contains(gameObject))
            {
                EngineHost.Propagate(gameObject, !wasActive);
            }
        }
    }

    // 2D界面节点 轴心在中间 无旋转缩放
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        // 左下 左上 右上 右下
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            Vector3 p = position;
            fourCornersArray[0] = new Vector3(p.x + r.x, p.y + r.y, p.z);
            fourCornersArray[1] = new Vector3(p.x + r.x, p.y + r.y + r.height, p.z);
            fourCornersArray[2] = new Vector3(p.x + r.x + r.width, p.y + r.y + r.height, p.z);
            fourCornersArray[3] = new Vector3(p.x + r.x + r.width, p.y + r.y, p.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
