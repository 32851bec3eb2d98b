// Stand-in for Unity's Application, SceneManager and WWW: nothing outside the process is reached.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url + ": reaches nothing"); }
	}

	public class WWW : IDisposable
	{
		public WWW(string url)
		{
			this.url = url;
			error = "WWW " + url + ": reaches nothing";
			Debug.LogWarning(error);
		}
		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string text { get { return ""; } }
		// Unity hands back a small placeholder image when the download gives none.
		public Texture2D texture { get { return new Texture2D(8, 8) { name = "?" }; } }
		public void Dispose() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { EngineLoop.LoadScene(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { EngineLoop.LoadScene(sceneName); return new AsyncOperation(); }
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}

// Only named by a using.
namespace UnityEngine.UI
{
}
