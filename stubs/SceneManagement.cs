// Stand-in for the Unity engine's scene manager. Scenes are built by the host, so a load is
// recorded for the host to act on; the host names the scene it has loaded.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The last scene asked for: its build index (int) or its name (string).</summary>
        public static object asked;
        /// <summary>The scene the host has loaded.</summary>
        public static string loadedScene = "";

        public static void LoadScene(int sceneBuildIndex) => asked = sceneBuildIndex;
        public static void LoadScene(string sceneName) => asked = sceneName;
        public static Scene GetSceneAt(int index) => new Scene { name = loadedScene };
    }
}
