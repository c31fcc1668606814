// Stand-in for Unity's Application and UnityEngine.SceneManagement: scene loading through the scenes EngineHost registers.
using UnityEngine;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;
        public static bool isPlaying { get { return true; } }
        public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }

        // The switch happens at the end of the current frame.
        public static void LoadLevel(int index) { EngineHost.RequestScene(index); }
        public static void LoadLevel(string name) { EngineHost.RequestScene(EngineHost.SceneIndex(name)); }
        // progress rises a tenth a frame up to 0.9, then the scene switches and isDone becomes true.
        public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.RequestSceneAsync(index); }

        public static void Quit() { EngineHost.Quit(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = EngineHost.sceneName }; }
        public static void LoadScene(string sceneName) { EngineHost.RequestScene(EngineHost.SceneIndex(sceneName)); }
    }
}
