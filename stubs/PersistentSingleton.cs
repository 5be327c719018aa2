// Small working replacement for the MoreMountains.Tools persistent singleton of the Corgi Engine
// asset, written from its callers here: finds the one T or makes it on a new object, kept across
// scene loads.
using UnityEngine;

namespace MoreMountains.Tools
{
    public class PersistentSingleton<T> : MonoBehaviour where T : Component, new()
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }
    }
}
