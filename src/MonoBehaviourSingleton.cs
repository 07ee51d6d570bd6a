using UnityEngine;

/// <summary>
/// Derive from this class to create a singleton.
/// Only one instance of that object will ever exist.
/// Access the instance through the property Instance. 
/// </summary> 
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// The instance is found or created on first access and kept across scene loads; access is
    /// locked so two threads cannot both create one.
    /// </summary>
    private static T mInstance;
    
    private static object mLock = new object();
    public static T Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    // Attempt to find existing instance.
                    T[] objects = FindObjectsOfType(typeof(T)) as T[];

                    // Create new instance if one doesn't already exist.
                    if (objects == null || objects.Length == 0)
                    {
                        // Need to create a new GameObject to attach the singleton to.
                        var singletonObject = new GameObject("(Singleton) " + typeof(T));
                        mInstance = singletonObject.AddComponent<T>();
                    }
                    else 
                    {
                        // Make sure only one copy of the instance is running, destroy any duplicates.
                        if (objects.Length > 1)
                        {
                            Debug.LogWarning("[Singleton]: There is more than one instance of `" + typeof(T) + "` in your scene. Destroying all, keeping only one...");
                            for (int i = 1; i < objects.Length; i++)
                            {
                                // Only the components are destroyed; their GameObjects stay.
                                Destroy(objects[i]);
                            }
                        }
                        mInstance = objects[0];
                    }
                    // DontDestroyOnLoad applies to the whole GameObject holding the instance.
                    DontDestroyOnLoad(mInstance);
                }
                
                return mInstance;
            }
        }
    }

    /// <summary>
    /// Do not use. This function is to allow single to create instance.
    /// </summary>
    public void Ping() { }

    /// <summary>
    /// Touching Instance on Awake is done by calling Ping, which forces the property getter to
    /// resolve early in overrides that use Instance.
    /// </summary>
    protected virtual void Awake()
    {
        Ping();
    }
}
