/// <summary>
/// Gives lazy access to the scene's T: the first access finds and caches it, and if none exists it
/// logs an error and returns null.
/// </summary>
public class Singleton<T> : UnityEngine.MonoBehaviour where T : UnityEngine.MonoBehaviour
{
    private static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();

                if (_instance == null)
                {
                    UnityEngine.Debug.LogError("Can't find " + typeof(T) + "!");
                }
            }

            return _instance;
        }
    }
}
