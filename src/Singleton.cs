using UnityEngine;

/// <summary>
/// Gives the scene's T, found on first use, or made on a new GameObject when the scene has none.
/// </summary>
public static class Singleton<T> where T : MonoBehaviour, new()
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();
            }
            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
