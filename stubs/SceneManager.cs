// Stand-in for the Unity engine, written for this project: scene loading by the builders the host registers.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Carried out at the start of the next frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Host.SceneIndex(sceneName) < 0) throw new System.ArgumentException("no scene " + sceneName);
            Host.pendingScene = sceneName;
        }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(Host.scenes[sceneBuildIndex].Key); }

        public static Scene GetActiveScene() { return new Scene { name = Host.activeScene, buildIndex = Host.SceneIndex(Host.activeScene) }; }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation { scene = sceneName };
            Host.operations.Add(operation);
            return operation;
        }
    }
}
