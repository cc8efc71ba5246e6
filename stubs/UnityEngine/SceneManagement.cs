// Stand-in for UnityEngine.SceneManagement: scenes are the host's registered build actions.
using StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return Host.ActiveSceneName; } }
        public int buildIndex { get { return Host.ActiveSceneIndex; } }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName)
        {
            int i = Host.SceneIndex(sceneName);
            if (i < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else Host.RequestScene(i);
        }
        /// <summary>
        /// The returned Scene reports whichever scene is active when read, unlike Unity's, which
        /// stays bound to one scene.
        /// </summary>
        public static Scene GetActiveScene() { return new Scene(); }
    }
}
