/*
 * Scene lookups for one component type; the Auto variant creates the component when none exists.
 */
using UnityEngine;

public class Singleton<T> where T : MonoBehaviour
{
    public static T Get
    {
        get
        {
            // Searches the scene on every call and gives null when nothing matches.
            return Object.FindObjectOfType<T>();
        }
    }
}

public class SingletonAuto<T> where T : MonoBehaviour
{
    public static T Get
    {
        get
        {
            // Makes a new object named after the type; later calls find that object instead of
            // making another.
            return Singleton<T>.Get ?? new GameObject(typeof(T).Name).AddComponent<T>();
        }
    }
}
