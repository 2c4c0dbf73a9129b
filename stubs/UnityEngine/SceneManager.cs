// Stands in for UnityEngine.SceneManagement: the active scene's build index and scene loads (the host builds a scene's objects).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int m_BuildIndex;

        public int buildIndex => m_BuildIndex;
    }

    public class SceneManager
    {
        /// <summary>Scenes 0-14 of the build list (the game's Lib.Scn).</summary>
        public static int sceneCountInBuildSettings => 15;

        public static Scene GetActiveScene() => new Scene { m_BuildIndex = Engine.s_ActiveScene };

        /// <summary>Loads at the start of the next frame: objects not kept by DontDestroyOnLoad are destroyed.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.QueueScene(sceneBuildIndex);
        }

        /// <summary>Reaches progress 0.9 the next frame; the scene switches once allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.QueueScene(sceneBuildIndex);
    }
}
