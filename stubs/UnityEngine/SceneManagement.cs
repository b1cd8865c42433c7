// Stand-in of the Unity engine (not Unity): SceneManager, loading the scenes that the start registered.
namespace UnityEngine.SceneManagement
{
    internal class SceneLoad : AsyncOperation
    {
        internal int index;
    }

    public static class SceneManager
    {
        /// <summary>Progress rises to 0.9 over frames; the scene opens once allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new SceneLoad { index = sceneBuildIndex };
            Engine.sceneLoads.Add(op);
            return op;
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}
