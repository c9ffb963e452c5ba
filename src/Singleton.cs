/*
 * Lazily provides one instance of T. The first read of Instance reuses a T already in the scene,
 * or else creates a GameObject named after the type that carries a new T, and caches the result.
 */
using SolratroAdventure;
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    _instance = new GameObject($"{typeof(T)}").AddComponent<T>();
                }
            }

            return _instance;
        }
    }
    
    public Singleton()
    {
        Initialization();
    }
    
    public virtual void Initialization()
    {
        
    }
}
