/*
 * Returns the component of type T already on the object, adding one only when none is found.
 */
using UnityEngine;

public static class GameObjectExtension {
    public static T GetOrAddComponent<T>(this GameObject target) where T : Component
    {

        T result = target.GetComponent<T>();
        if (result != null)
            return result;

        return target.AddComponent<T>();
    }
}
