/*
 * Two generic lazy singletons for MonoBehaviours. Instance returns the cached object, otherwise
 * finds one in the scene, otherwise creates a new GameObject carrying T. Singleton also marks the
 * created object to survive scene loads and removes duplicates in Awake; SingletonGame does
 * neither.
 */
using UnityEngine;

namespace Rooster
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        #region --Members
        private static T _instance;
        #endregion

        #region --Properties
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    // When more than one T exists, the first one found is cached and returned as
                    // is, and nothing is created.
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }
                    if (_instance == null)
                    {
                        // Reached only when no T is in the scene. The new object's name is a
                        // decoded prefix plus the type name.
                        GameObject obj = new GameObject();
                        _instance = obj.AddComponent<T>();
                        obj.name = EncryptManager.decode("SxwEQAYIExEBGlxS") + typeof(T).ToString();
                        DontDestroyOnLoad(obj);
                    }
                }
                return _instance;
            }
        }
        #endregion

        #region --Unity Methods
        public virtual void Awake()
        {
            // Every instance other than Instance destroys itself, so the persistent one is kept.
            T[] objs = FindObjectsOfType<T>();
            // Reading Instance here also caches the first object found if none is cached yet.
            if (objs.Length > 1 && Instance != this)
            {
                Destroy(gameObject);
            }
        }
        #endregion
    }

    public class SingletonGame<T> : MonoBehaviour where T : MonoBehaviour
    {
        #region --Members
        private static T _instance;
        #endregion

        #region --Properties
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    if (FindObjectsOfType(typeof(T)).Length > 1)
                    {
                        return _instance;
                    }
                    if (_instance == null)
                    {
                        GameObject obj = new GameObject();
                        _instance = obj.AddComponent<T>();
                        obj.name = EncryptManager.decode("SxwEQAYIExEBGlxS") + typeof(T).ToString();
                    }
                }
                return _instance;
            }
        }
        #endregion
    }
}
