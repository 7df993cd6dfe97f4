// Stand-in for UnityEngine.SceneManagement and AsyncOperation: loading asks Engine to replace the scene
// at the end of the frame (the host's Engine.SceneBuilder builds it).
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string sceneName;
		internal Scene(string name) { sceneName = name; }
		public string name { get { return sceneName; } }
	}

	public static class SceneManager
	{
		internal static Scene active;
		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Engine.pendingScene = sceneName;
			return Engine.pendingOp = new AsyncOperation();
		}
	}
}
