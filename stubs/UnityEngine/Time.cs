// Stand-in for Unity's UnityEngine.Time: a fixed frame step of 1/30 s, kept by EngineLoop.Frame.
namespace UnityEngine
{
	public static class Time
	{
		internal const float Step = 1f / 30f;
		static float s_TimeScale = 1f;

		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get { return Step; } }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		/// <summary>
		/// Unity reads the wall clock; here it is the unscaled frame time.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; internal set; }

		internal static void Reset() { s_TimeScale = 1f; deltaTime = 0; time = 0; unscaledTime = 0; frameCount = 0; }
	}
}
