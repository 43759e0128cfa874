// A stand-in for Unity's UI and scene management, not Unity itself: only the members that the
// scripts in src/ call, and the one the host part in example/ needs.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set; }
	}

	public class Button : Component
	{
		public bool interactable { get; set; } = true;
	}

	public class Image : Component
	{
		float fill = 1f;

		/// <summary>
		/// Kept within 0..1.
		/// </summary>
		public float fillAmount
		{
			get { return fill; }
			set { fill = System.Math.Clamp(value, 0f, 1f); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Holds no scenes: it records the one asked for, and the host part loads it.
	/// </summary>
	public static class SceneManager
	{
		public static string requestedScene { get; internal set; }

		public static void LoadSceneAsync(string sceneName)
		{
			requestedScene = sceneName;
		}
	}
}
