// Stands in for UnityEngine.GameObject: components, activation, tag/layer, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal readonly Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_InScene;            // false for a prefab template loaded by Resources
        internal bool m_DontDestroy;
        internal string m_Tag = "Untagged";
        internal int m_Layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            m_Name = name;
            m_InScene = inScene;
            m_Transform = new Transform { m_GameObject = this };
            m_Components.Add(m_Transform);
            if (inScene) Engine.s_Objects.Add(this);
        }

        public Transform transform => m_Transform;

        #region Activation
        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy => m_InScene && !m_Destroyed && ActiveChain;

        // Active self and all parents (also for a template, whose components can still be searched).
        internal bool ActiveChain => m_ActiveSelf && (ReferenceEquals(m_Transform.m_Parent, null) || m_Transform.m_Parent.m_GameObject.ActiveChain);

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            if (was != activeInHierarchy) ActivationChanged(!was);
        }

        /// <summary>This object became active or inactive in the hierarchy: Awake/OnEnable or OnDisable below it.</summary>
        internal void ActivationChanged(bool active)
        {
            foreach (GameObject go in Subtree(false))
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour b) || b.m_Destroyed) continue;
                    if (active)
                    {
                        if (go.activeInHierarchy) Engine.AwakeAndEnable(b);
                    }
                    else
                    {
                        Coroutine.StopAll(b);
                        if (b.m_Awoken && b.m_Enabled) Engine.Send(b, "OnDisable");
                    }
                }
            }
        }

        // This object and its descendants, preorder; with all == false, only the active-self ones.
        internal List<GameObject> Subtree(bool all)
        {
            var list = new List<GameObject>();
            void Walk(GameObject go)
            {
                list.Add(go);
                foreach (Transform child in go.m_Transform.m_Children.ToArray())
                {
                    if (all || child.m_GameObject.m_ActiveSelf) Walk(child.m_GameObject);
                }
            }
            Walk(this);
            return list;
        }
        #endregion

        #region Tag and layer
        public string tag
        {
            get => m_Tag;
            // Any string is stored here; Unity rejects a tag that is not defined in the tag
            // manager.
            set => m_Tag = value;
        }

        public int layer
        {
            get => m_Layer;
            // Any int is stored here; Unity accepts only layers 0 to 31 and logs an error
            // otherwise.
            set => m_Layer = value;
        }

        /// <summary>
        /// Any string is compared here without complaint; Unity reports an error for a tag that is
        /// not defined.
        /// </summary>
        public bool CompareTag(string tag) => m_Tag == tag;
        #endregion

        #region Components
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component c = AttachComponent(componentType);
            if (c is MonoBehaviour b && activeInHierarchy) Engine.AwakeAndEnable(b);
            return c;
        }

        internal Component AttachComponent(Type type)
        {
            // RequireComponent and DisallowMultipleComponent attributes are ignored here; Unity
            // honours both when a component is added.
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            return c;
        }

        public Component GetComponent(Type type) => m_Components.Find(type.IsInstanceOfType);

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T t) return t;
            }
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !ActiveChain) return new T[0];
            return Collect<T>(Subtree(includeInactive));
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            for (Transform t = m_Transform; !ReferenceEquals(t, null); t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.ActiveChain) continue;
                T found = t.m_GameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        static T[] Collect<T>(List<GameObject> objects)
        {
            var list = new List<T>();
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is T t) list.Add(t);
                }
            }
            return list.ToArray();
        }
        #endregion

        #region Messages
        /// <summary>Calls the method of that name (any access) on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            // Unity sends no messages to an inactive object, but this loop does not check
            // activation, so inactive objects still receive the call.
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                received = true;
                Engine.Call(c, m, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
        #endregion

        #region Find
        /// <summary>An active scene object by name, or by path "a/b" ("/a/b" from a root).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.s_Objects)
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.m_Transform;
                int i = parts.Length - 1;
                for (; i >= 0 && !ReferenceEquals(t, null) && t.m_GameObject.m_Name == parts[i]; i--) t = t.m_Parent;
                if (i < 0 && (!name.StartsWith("/") || ReferenceEquals(t, null))) return go;
            }
            return null;
        }
        #endregion
    }
}
