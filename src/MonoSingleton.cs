/*
 * Gives each subclass T one shared component instance, found in the scene or created on a new
 * GameObject on first access to Instance. Awake claims the static slot for the first object to
 * wake, and OnApplicationQuit empties it so a later access searches or creates again.
 */
using UnityEngine;

/// <summary>
/// This class makes correct MonoBehaviour singleton.
/// Don't forget to call Awake() if overload it.
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
    private static T m_Instance = null;

    public static T Instance {
        get {
            // Init runs only when the getter itself fills the slot; an instance already stored by
            // Awake is returned without Init being called.
            if (m_Instance == null) {
                m_Instance = FindObjectOfType( typeof( T ) ) as T;

                if (m_Instance == null) {
                    m_Instance = new GameObject( typeof( T ).ToString(), typeof( T ) ).GetComponent<T>();

                    if (m_Instance == null) {
                        Debug.LogError( "Problem during the creation of " + typeof( T ).ToString() );
                    }
                    else {
                        m_Instance.Init();
                    }
                }
                else {
                    m_Instance.Init();
                }
            }

            return m_Instance;
        }
    }

    void Awake() {
        if (m_Instance == null) {
            m_Instance = this as T;
        }
    }

    protected virtual void Init() {
    }

    public void Reinit() {
        Init();
    }

    void OnApplicationQuit() {
        m_Instance = null;
    }
}
