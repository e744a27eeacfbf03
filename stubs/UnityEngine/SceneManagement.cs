// Stand-in for UnityEngine.SceneManagement: no scenes are loaded; LoadScene records the name and raises sceneLoaded so a host can see it.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene sActive = new Scene { name = "Main" };

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return sActive; }

		public static void LoadScene(string sceneName)
		{
			sActive = new Scene { name = sceneName };
			var handler = sceneLoaded;
			if (handler != null) handler(sActive, LoadSceneMode.Single);
		}
	}
}
