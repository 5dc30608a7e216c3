using UnityEngine;

/// <summary>
/// One component of type T in the scene, reached through Instance: the one that woke up last, or
/// else the first active one found.
/// </summary>
public class SingletonComponent<T> : MonoBehaviour where T : Object
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
