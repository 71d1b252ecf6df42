// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform): only the members the game's scripts use,
// with the behaviour they rely on. The frame loop and the scene list are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        /// <summary>A component's name is its GameObject's, as in Unity.</summary>
        public string name
        {
            get { return this is Component c && c.go != null ? c.go.name : objectName; }
            set
            {
                if (this is Component c && c.go != null) c.go.name = value;
                else objectName = value ?? "";
            }
        }

        /// <summary>Destroys a GameObject (or a component's GameObject) at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // A component passed here takes its whole GameObject with it in this stub, unlike
            // Unity, which removes only that component.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) Engine.QueueDestroy(go);
        }

        /// <summary>Keeps the root of the object's GameObject across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        /// <summary>
        /// Position and rotation are ignored in this stub, unlike Unity, which places the copy
        /// there.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneTree(null, map);
            foreach (Component c in map.Values.OfType<Component>().ToList()) RemapFields(c, map);
            foreach (Component c in copy.AllComponentsInTree().ToList()) Engine.Attach(c);
            return (T)map[original];
        }

        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Engine.InstanceFields(c.GetType()))
            {
                object v = f.GetValue(c);
                if (v is Object o && map.ContainsKey(o)) f.SetValue(c, map[o]);
                else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    Array b = (Array)a.Clone();
                    for (int i = 0; i < b.Length; i++)
                        if (b.GetValue(i) is Object e && map.ContainsKey(e)) b.SetValue(map[e], i);
                    f.SetValue(c, b);
                }
                else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
                {
                    IList copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list) copy.Add(e is Object eo && map.ContainsKey(eo) ? map[eo] : e);
                    f.SetValue(c, copy);
                }
            }
        }

        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool keep;
        /// <summary>Stands where a scene would have supplied an object: missing children and components are added on use.</summary>
        internal bool placeholder;
        /// <summary>For a placeholder: the component whose field it fills (it lives as long as that component's scene).</summary>
        internal Component owner;
        Transform tr;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            Engine.Register(this);
        }

        public Transform transform { get { return tr; } }

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && selfActive && (tr.parentTr == null || tr.parentTr.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool was = activeInHierarchy;
            selfActive = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>Calls the named method with the value on every script of this object that has one, as Unity does.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { value.GetType() }, null);
                if (m == null) continue;
                received = true;
                Engine.Guard(() => m.Invoke(b, new[] { value }), b.GetType().Name + "." + methodName);
            }
            if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            // A placeholder object gains the missing component here, where Unity would return
            // null.
            if (placeholder && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
                return (T)(object)AddComponent(typeof(T));
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (!(tr is RectTransform) && type == typeof(RectTransform)) ReplaceTransform(new RectTransform());
                return tr;
            }
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            Engine.FillPlaceholders(c);
            Engine.Attach(c);
            return c;
        }

        /// <summary>A RectTransform takes the Transform's place, keeping its parent, children and values.</summary>
        internal void ReplaceTransform(RectTransform rt)
        {
            Transform old = tr;
            rt.go = this;
            rt.CopyFrom(old);
            rt.parentTr = old.parentTr;
            rt.children.AddRange(old.children);
            if (old.parentTr != null) old.parentTr.children[old.parentTr.children.IndexOf(old)] = rt;
            foreach (Transform child in old.children) child.parentTr = rt;
            components[components.IndexOf(old)] = rt;
            tr = rt;
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name.EndsWith("(Clone)") || parent != null ? name : name + "(Clone)");
            map[this] = copy;
            copy.selfActive = selfActive;
            copy.placeholder = placeholder;
            copy.owner = owner;
            if (tr is RectTransform) copy.ReplaceTransform(new RectTransform());
            copy.tr.CopyFrom(tr);
            map[tr] = copy.tr;
            if (parent != null) copy.tr.SetParent(parent);
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = c.CloneComponent();
                cc.go = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in tr.children.ToList())
                if (!child.gameObject.destroyed) child.gameObject.CloneTree(copy.tr, map);
            return copy;
        }

        internal IEnumerable<Component> AllComponentsInTree()
        {
            foreach (Component c in components) yield return c;
            foreach (Transform child in tr.children.ToList())
                foreach (Component c in child.gameObject.AllComponentsInTree()) yield return c;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go?.transform; } }

        public T GetComponent<T>()
        {
            if (destroyed) throw new MissingReferenceException("The object of type " + GetType().Name + " has been destroyed but you are still trying to access it.");
            return go.GetComponent<T>();
        }

        internal virtual Component CloneComponent()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field in this stub, so changing it calls no OnEnable or OnDisable,
        /// unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal bool attached;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        internal override Component CloneComponent()
        {
            var c = (MonoBehaviour)base.CloneComponent();
            c.started = false;
            c.attached = false;
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Position and localPosition are separate fields in this stub, so setting one does not
        /// update the other as it does in Unity.
        /// </summary>
        public Vector3 position;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        float angleZ;

        public Vector3 eulerAngles { get { return new Vector3(0, 0, angleZ); } }

        /// <summary>
        /// Only the z angle is kept in this stub and rotation is left unchanged, unlike Unity,
        /// which applies all three angles to the rotation.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            angleZ = ((angleZ + zAngle) % 360 + 360) % 360;
        }

        public Transform parent
        {
            get
            {
                // A root placeholder gets a new placeholder parent the first time this is read,
                // whereas Unity returns null for a root object.
                if (parentTr == null && go != null && go.placeholder && !go.destroyed)
                {
                    // A scene would have put this object inside others (a list inside its scroll view).
                    GameObject holder = Engine.NewPlaceholder(go.name + ".parent", go.owner);
                    SetParent(holder.transform);
                }
                return parentTr;
            }
            set { SetParent(value); }
        }

        internal Transform root { get { return parentTr == null ? this : parentTr.root; } }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// worldPositionStays is ignored in this stub and no position is adjusted, unlike Unity,
        /// which keeps or resets the world position according to it.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool was = go.activeInHierarchy;
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = p;
            if (p != null) p.children.Add(this);
            if (was != go.activeInHierarchy) Engine.ActiveChanged(go, !was);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            // Unity throws for an index past the end, but a placeholder here grows children up to
            // that index instead.
            while (go.placeholder && index >= children.Count)
                Engine.NewPlaceholder(children.Count.ToString(), go.owner).transform.SetParent(this);
            if (index < 0 || index >= children.Count)
                throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        internal virtual void CopyFrom(Transform t)
        {
            position = t.position;
            localPosition = t.localPosition;
            localScale = t.localScale;
            rotation = t.rotation;
            angleZ = t.angleZ;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 pivot;

        /// <summary>
        /// In this stub the rect always starts at 0,0 and takes its size from sizeDelta, unlike
        /// Unity, where the pivot sets its position and stretched anchors add to its size.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r)
            {
                anchoredPosition = r.anchoredPosition;
                sizeDelta = r.sizeDelta;
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
                pivot = r.pivot;
            }
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
