/*
 * Lazy MonoBehaviour singleton: Instance creates a GameObject named after T when none exists.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
static T _instance;
public static T Instance {
get {
if (_instance == null) {
_instance = new GameObject(typeof(T).Name).AddComponent<T>();
}
return _instance;
}
}

protected virtual void Awake() {
// A later Awake overwrites the stored instance.
_instance = this as T;
}
protected virtual void OnSingletonInit() {

}
}
