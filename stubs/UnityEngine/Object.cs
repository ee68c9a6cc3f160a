// Stand-in for the Unity engine, not Unity: the objects, components and transforms that the LorreVia
// scripts use, with Unity's rules for them (a destroyed object equals null, Instantiate copies a whole
// prefab and remaps its references, components wake when they are added to an active object).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool mDestroyed;
        private string mName;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.mDestroyed;
            bool bNull = ReferenceEquals(b, null) || b.mDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => obj != null;

        public override bool Equals(object other) => other is Object obj ? this == obj : other == null && this == null;

        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Destruction happens at once in this stub, while Unity waits until the end of the current
        /// frame; a component destroyed on its own also gets no OnDestroy call here, and no
        /// OnDisable is sent for anything destroyed, unlike Unity.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component component && component != null)
            {
                component.gameObject.mComponents.Remove(component);
                component.mDestroyed = true;
            }
            else if (!ReferenceEquals(obj, null))
            {
                obj.mDestroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).mDontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Anything that is neither a GameObject nor a Component, such as a ScriptableObject,
            // fails this cast with an InvalidCastException, whereas Unity clones that object
            // itself.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, null, map);
            foreach (var pair in map.Where(x => x.Key is Component).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            if (copy.activeInHierarchy)
            {
                EngineHost.Activate(copy);
            }
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, mActiveSelf = source.mActiveSelf };
            map[source] = go;
            foreach (Component component in source.mComponents)
            {
                map[component] = go.AddComponent(component.GetType(), false);
            }
            go.transform.SetParent(parent);
            foreach (Transform child in source.transform.mChildren.ToList())
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        // Unity copies the serialized fields: public or [SerializeField], not [NonSerialized], not readonly.
        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                           BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) &&
                        (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        object value = CopyValue(field.GetValue(from), map);
                        if (value != NotSerialized)
                        {
                            field.SetValue(to, value);
                        }
                    }
                }
            }
        }

        private static readonly object NotSerialized = new object();

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out object mapped) ? mapped : obj;
            }
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            Type type = value.GetType();
            if (value is IList list)
            {
                IList copy = type.IsArray
                    ? Array.CreateInstance(type.GetElementType(), list.Count)
                    : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < list.Count; i++)
                {
                    if (type.IsArray)
                    {
                        copy[i] = CopyValue(list[i], map);
                    }
                    else
                    {
                        copy.Add(CopyValue(list[i], map));
                    }
                }
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return NotSerialized;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mDontDestroy;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public bool activeSelf => mActiveSelf;

        public bool activeInHierarchy => mActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform), false);
            EngineHost.sObjects.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), true);
        }

        internal Component AddComponent(Type type, bool wake)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.mGameObject = this;
            // Any Transform type takes the place of the existing one here, even a plain Transform;
            // in Unity only a RectTransform replaces it, and adding a second Transform gives null.
            if (component is Transform newTransform)
            {
                Transform old = transform;
                transform = newTransform;
                if (old != null)
                {
                    newTransform.SetParent(old.parent);
                    old.SetParent(null);
                    old.mChildren.ToList().ForEach(x => x.SetParent(newTransform));
                    old.mDestroyed = true;
                    mComponents[0] = newTransform;
                    return newTransform;
                }
            }
            mComponents.Add(component);
            if (wake && activeInHierarchy)
            {
                EngineHost.Enable(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return mComponents.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only a change from inactive to active is acted on here; turning an object off sends
            // no OnDisable to its components, while Unity does send one.
            bool wasActive = activeInHierarchy;
            mActiveSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                EngineHost.Activate(this);
            }
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws a
            // UnityException.
            return EngineHost.sObjects.FirstOrDefault(x => x.tag == tag && x.activeInHierarchy);
        }

        internal void DestroyTree()
        {
            if (mDestroyed)
            {
                return;
            }
            transform.mChildren.ToList().ForEach(x => x.gameObject.DestroyTree());
            transform.SetParent(null);
            mComponents.Where(x => x.mAwoken).ToList().ForEach(x => EngineHost.Send(x, "OnDestroy"));
            mComponents.ForEach(x => x.mDestroyed = true);
            mDestroyed = true;
            EngineHost.sObjects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject mGameObject;
        internal bool mAwoken;

        public GameObject gameObject => mGameObject;

        public Transform transform => mGameObject.transform;

        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return mGameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                bool wasActive = isActiveAndEnabled;
                mEnabled = value;
                if (!wasActive && isActiveAndEnabled)
                {
                    EngineHost.Enable(this);
                }
            }
        }

        public bool isActiveAndEnabled => mEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        private Transform mParent;
        internal readonly List<Transform> mChildren = new List<Transform>();

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value); }
        }

        public int childCount => mChildren.Count;

        public Transform GetChild(int index) => mChildren[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            // worldPositionStays is ignored here, since this stub keeps no position, rotation or
            // scale for it to preserve.
            mParent?.mChildren.Remove(this);
            mParent = parent;
            parent?.mChildren.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class ScriptableObject : Object
    {
    }
}
