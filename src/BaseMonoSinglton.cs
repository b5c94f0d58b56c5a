using UnityEngine;

/// <summary>
/// One instance of a MonoBehaviour, on a GameObject of its own made on first use.
/// </summary>
public class BaseMonoSinglton<T> : MonoBehaviour where T : MonoBehaviour, new() {
    private static T _instance;

    public static T Instance {
        get {
            if ( _instance == null ) {
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _instance;
        }
    }
}
