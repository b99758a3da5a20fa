/*
 * MonoBehaviour base whose static Instance finds an existing T or creates one on a new GameObject
 * that persists across scene loads, and returns null once the application starts quitting.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    protected static T instance;
    /// <summary>
    /// Static fields are separate for each closed generic type, so every T has its own flag.
    /// </summary>
    static bool isShuttingDown = false;

    public static T Instance {
        get {
            // Returning null while quitting avoids creating a fresh object during teardown.
            if(isShuttingDown)
                return null;
            if(instance == null) {
                instance = (T)FindObjectOfType(typeof(T));
                if(instance == null) {
                    GameObject singleton = new GameObject(typeof(T).ToString());
                    instance = singleton.AddComponent<T>();
                    DontDestroyOnLoad(singleton);
                }
            }
            return instance;
        }
    }

    void OnApplicationQuit() {
        isShuttingDown = true;
    }
}
