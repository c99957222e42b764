// Stand-in of Unity's scene manager (not Unity's code). Scenes are not files here: a load ends
// the current scene's objects at the end of the frame, then sceneLoaded lets the host create the
// new scene's objects, whose Awake runs once all of them exist.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
	}

	public struct Scene
	{
		public string name { get; private set; }

		public Scene(string name) : this() { this.name = name; }
	}

	public static class SceneManager
	{
		internal static Scene active;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }

		internal static void OnLoaded()
		{
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
		}
	}
}
