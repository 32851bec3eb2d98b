// Stand-in for Unity's UnityEngine.Resources: text assets from the Resources folder, blank placeholders for the rest.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		internal static void Reset() { s_Loaded.Clear(); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		// Untyped, only a text asset can be told apart from a missing one.
		public static Object Load(string path) { return Load(path, typeof(TextAsset)); }
		public static Object Load(string path, Type type)
		{
			Object o;
			string key = type.FullName + ":" + path;
			if (s_Loaded.TryGetValue(key, out o) && o != null) return o;
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(TextAsset))
			{
				string text = Text(path);
				if (text == null) return null;
				o = new TextAsset(text);
			}
			else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				// A blank prefab: an inactive object outside the scene holding the component.
				var go = new GameObject(last);
				go.m_ActiveSelf = false;
				go.m_IsPrefab = true;
				if (type == typeof(GameObject)) o = go;
				else o = type == typeof(Transform) ? go.transform : go.AddComponent(type);
			}
			else
				o = (Object)Activator.CreateInstance(type, true);
			o.name = last;
			s_Loaded[key] = o;
			return o;
		}
		static string Text(string path)
		{
			foreach (string ext in new[] { ".json", ".txt", "" })
			{
				string f = Path.Combine(EngineLoop.ResourcesPath, path + ext);
				if (File.Exists(f)) return File.ReadAllText(f);
			}
			return null;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class TextAsset : Object
	{
		string m_Text;
		public TextAsset() { m_Text = ""; }
		public TextAsset(string text) { m_Text = text; }
		public string text { get { return m_Text; } }
	}
}
