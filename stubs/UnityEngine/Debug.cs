// Stand-in for Unity's UnityEngine.Debug: writes to stderr, only when GAME_DEBUG is set.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly bool s_On = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DEBUG"));

		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("warning: ", message); }
		public static void LogError(object message) { Write("error: ", message); }
		// Unity's console shows uncaught script exceptions always, so these print even without GAME_DEBUG.
		public static void LogException(Exception e) { Console.Error.WriteLine("exception: " + e); }
		static void Write(string kind, object message) { if (s_On) Console.Error.WriteLine(kind + message); }
	}
}
