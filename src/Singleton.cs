/*
 * Two singleton bases. Singleton finds or lazily creates its instance on first access.
 * SingletonGameObject keeps the first instance to run Awake, destroys later copies and raises
 * InstanceSet when one registers.
 */
using UnityEngine;


public class Singleton<T> : MonoBehaviour where T : MonoBehaviour  {
	
    private static T _instance;

    private static object _lock = new object();

    private static bool applicationIsQuitting = false;

    public static bool S_InstanceExists { get { return _instance != null; } }
    public static T Instance {
        get {
            // The flag is static and set by any instance's OnDestroy. From then on the getter
            // returns null, across scene loads too.
            if (applicationIsQuitting) {
                return null;

            }
             lock (_lock) {
                if (_instance == null) {
                    _instance = (T)FindObjectOfType(typeof(T));
                        
                    // With several in the scene, the first one found is returned and nothing is
                    // created.
                    if (FindObjectsOfType(typeof(T)).Length > 1) {
                        return _instance;
                    }

                    // With none in the scene, a new GameObject carrying T is created, named after
                    // the type and kept across scene loads.
                    if (_instance == null) {
                        var singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T).ToString();

                        DontDestroyOnLoad(singleton);
                    }
                }
                return _instance;
            }
        }

    }


     public void OnDestroy() {
        StopAllCoroutines();
        applicationIsQuitting = true;
    }


}

public abstract class SingletonGameObject<T> : MonoBehaviour where T : SingletonGameObject<T> {
    private static T s_instance;
    public static T s_Instance { get { return s_instance;} protected set { s_instance = value; } }

    public static bool s_InstanceExists { get { return s_instance != null; } }
    public static event System.Action InstanceSet;

    public virtual void Awake()
    {
        // A later copy destroys its GameObject and returns. Subclass code after base.Awake still
        // runs on that copy, since Destroy takes effect at the end of the frame.
        if (s_instance != null) { Destroy(gameObject); return; }
        s_instance = (T)this;
        if (InstanceSet != null) InstanceSet();
    }

    /// <summary>
    /// Clears the slot only if this object owns it, so destroying a rejected copy leaves the
    /// registered instance in place.
    /// </summary>
    protected virtual void OnDestroy() { if (s_instance == this) s_instance = null; }
}
