using UnityEngine;

public class Singleton<T> where T : MonoBehaviour
{
    // The scene's object of type T, null where there is none.
    public static T Get
    {
        get
        {
            return Object.FindObjectOfType<T>();
        }
    }
}

public class SingletonAuto<T> where T : MonoBehaviour
{
    // The scene's object of type T, made on first use when there is none.
    public static T Get
    {
        get
        {
            T instance = Object.FindObjectOfType<T>();
            if (instance == null)
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}
