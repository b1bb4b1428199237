// Stand-in for UnityEngine.Object (engine stub: no renderer): names, destroyed-equals-null, Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal bool destroyed;

        public virtual string name { get; set; } = "";

        public override string ToString() => name;

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        /// <summary>
        /// Destruction here happens at once. The object, its child objects and their components
        /// compare equal to null straight after the call, and no OnDestroy is sent. Unity instead
        /// delays destruction until after the current Update loop and then calls OnDestroy.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform)
                {
                    Destroy(child.gameObject);
                }
                go.transform.Detach();
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                Simulation.objects.Remove(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
                return;
            }
            else if (obj is Component)
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            obj.destroyed = true;
            Simulation.behaviours.RemoveAll(b => b.destroyed);
            Simulation.StopDead();
        }

        public static void Destroy(Object obj, float t) => Simulation.destroys.Add(new Simulation.Timer { target = obj, due = Simulation.now + t });

        public static void DontDestroyOnLoad(Object target)
        {
            var c = target as Component;
            (c != null ? c.transform : ((GameObject)target).transform).root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Simulation.objects)
            {
                T found = go is T ? (T)(Object)go : go.GetComponent<T>();
                if (found != null && go.activeInHierarchy && !go.InPrefab)
                {
                    return found;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, false, Vector3.zero, Quaternion.identity);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, true, position, rotation);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, Vector3.zero, Quaternion.identity);

        // Copies the original's whole GameObject hierarchy; Awake runs once every field is set.
        static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only GameObjects and Components can be copied here. Any other Object, such as a
            // Material, throws the null-instantiate ArgumentException, whereas Unity's Instantiate
            // clones any Object.
            if (IsNull(original) || !(original is GameObject || original is Component))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> outer = Simulation.BeginAwakeBatch();
            try
            {
                Transform copy = CloneTree(source, map).transform;
                if (parent != null)
                {
                    copy.SetParent(parent, false);
                }
                else
                {
                    copy.position = place ? position : source.transform.position;
                    copy.rotation = place ? rotation : source.transform.rotation;
                }
                foreach (KeyValuePair<object, object> pair in map)
                {
                    var c = pair.Key as Component;
                    if (c is Behaviour)
                    {
                        ((Behaviour)pair.Value).enabled = ((Behaviour)c).enabled;
                    }
                    if (c != null && !(c is Transform))
                    {
                        Type stop = c is MonoBehaviour ? typeof(MonoBehaviour) : c is Behaviour ? typeof(Behaviour) : typeof(Component);
                        CopyFields(c, pair.Value, stop, !(c is MonoBehaviour), map);
                    }
                }
            }
            finally
            {
                Simulation.EndAwakeBatch(outer);
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            // The copy keeps the source's name exactly. Unity gives an instantiated root a
            // "(Clone)" suffix, so code that finds copies by name behaves differently in the two.
            var go = new GameObject(source.name);
            go.active = source.activeSelf;
            Transform from = source.transform;
            go.transform.localPosition = from.localPosition;
            go.transform.localEulerAngles = from.localEulerAngles;
            go.transform.localScale = from.localScale;
            map[source] = go;
            map[from] = go.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    map[c] = copy;
                    Simulation.Attach(go, copy);
                }
            }
            foreach (Transform child in from)
            {
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        // Built-in components copy all their fields, MonoBehaviours and [Serializable] values Unity's serialized ones.
        static void CopyFields(object from, object to, Type stop, bool all, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != stop && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (all || IsSerialized(f))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            bool marked = f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(SerializeField), false);
            return marked && CanSerialize(f.FieldType);
        }

        static bool IsSerializableClass(Type t) => t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool CanSerialize(Type t)
        {
            Type item = t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;
            if (item != null)
            {
                return CanSerialize(item);
            }
            return !typeof(Delegate).IsAssignableFrom(t) && (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t));
        }

        // Objects inside the copied hierarchy become their copies; arrays, lists and [Serializable] values are deep-copied.
        static object CopyValue(object value, Dictionary<object, object> map)
        {
            object copy;
            if (value is Object)
            {
                return map.TryGetValue(value, out copy) ? copy : value;
            }
            Type t = value == null ? null : value.GetType();
            if (value is IList && (t.IsArray || IsList(t)))
            {
                var from = (IList)value;
                IList to = t.IsArray ? Array.CreateInstance(t.GetElementType(), from.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < from.Count; i++)
                {
                    if (t.IsArray)
                    {
                        to[i] = CopyValue(from[i], map);
                    }
                    else
                    {
                        to.Add(CopyValue(from[i], map));
                    }
                }
                return to;
            }
            if (t == null || t.IsPrimitive || t.IsEnum || !IsSerializableClass(t) || value is Delegate)
            {
                return value;
            }
            copy = value;
            if (!t.IsValueType)
            {
                bool plainCtor = t.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;
                copy = plainCtor ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            }
            CopyFields(value, copy, typeof(object), false, map);
            return copy;
        }
    }
}
