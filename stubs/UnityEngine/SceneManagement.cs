// Stand-in for the Unity engine: scene loading (UnityEngine.SceneManagement).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame every scene object is destroyed and the scene is built again.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.SceneName = sceneName;
            Engine.PendingScene = sceneName;
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.SceneName };
    }
}
