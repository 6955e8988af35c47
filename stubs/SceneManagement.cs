// Stand-in for UnityEngine.SceneManagement: a load takes effect at the start of the next frame,
// where StandIn runs the scene's registered builder.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = StandIn.active < 0 ? null : StandIn.scenes[StandIn.active].Key, buildIndex = StandIn.active };
        }

        public static void LoadScene(string sceneName) { StandIn.Request(sceneName); }
        public static void LoadSceneAsync(string sceneName) { StandIn.Request(sceneName); }
        public static void LoadSceneAsync(int sceneBuildIndex) { StandIn.Request(sceneBuildIndex); }
    }
}
