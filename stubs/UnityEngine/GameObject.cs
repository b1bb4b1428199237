// Stand-in for UnityEngine.GameObject (engine stub: no renderer): components, activity, messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool prefab;
        internal bool dontDestroy;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Simulation.objects.Add(this);
            transform = new Transform();
            Simulation.Attach(this, transform);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool InPrefab => prefab || transform.parent != null && transform.parent.gameObject.InPrefab;

        public void SetActive(bool value)
        {
            active = value;
            Simulation.Wake(this);
            Simulation.StopDead();
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)System.Activator.CreateInstance(typeof(T), true);
            Simulation.Attach(this, c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                Collect(this, found, includeInactive);
            }
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children)
            {
                if (includeInactive || child.gameObject.activeSelf)
                {
                    Collect(child.gameObject, found, includeInactive);
                }
            }
        }

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        // Calls the named method on every MonoBehaviour of this object (mouse messages from the host).
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy || InPrefab)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && c)
                {
                    Simulation.Call((MonoBehaviour)c, methodName);
                }
            }
        }
    }
}
