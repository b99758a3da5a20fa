/*
 * Gives each subclass T one shared instance. The Instance getter finds an existing T in the scene,
 * or else creates a persistent GameObject carrying it, and OnDestroy clears that instance and
 * blocks later lookups.
 */
using UnityEngine;

namespace Analytics
{
    public class MonoSingleton<T> : MonoBehaviour where T:MonoBehaviour
    {

        private static T s_Instance;

        public static T Instance
        {
            get
            {
                if (s_IsDestroyed)
                {
                    return null;
                }
                
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType(typeof(T)) as T;
                    if (s_Instance == null)
                    {
                        GameObject singletonObject = new GameObject(typeof(T).Name);
                        DontDestroyOnLoad(singletonObject);
                        s_Instance = singletonObject.AddComponent(typeof(T)) as T;
                    }
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// This flag is set only in OnDestroy and is never cleared, so once any instance is
        /// destroyed Instance returns null instead of creating a new one.
        /// </summary>
        private static bool s_IsDestroyed;

        protected virtual void OnDestroy()
        {
            if (s_Instance)
            {
                Destroy(s_Instance);
            }
            s_Instance = null;
            s_IsDestroyed = true;
        }

    }
}
