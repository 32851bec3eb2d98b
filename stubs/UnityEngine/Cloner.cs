// Stand-in for Unity's serialization: scene-filled fields of new scripts, and Instantiate's copy of a tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static bool Serialized(FieldInfo f)
		{
			return (f.IsPublic && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), true);
		}
		// Types Unity keeps in a scene or prefab.
		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.Namespace == "UnityEngine" && t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared)) yield return f;
		}

		// Where the scene would have set a null serialized field to an engine object: a new child named after the field.
		internal static void Fill(MonoBehaviour c)
		{
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				Type t = f.FieldType;
				if (!Serialized(f) || f.GetValue(c) != null || t.IsAbstract) continue;
				// Unity never leaves a serialized array or list null: unset, it is empty.
				if (t.IsArray && t.GetArrayRank() == 1 && Serializable(t)) { f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0)); continue; }
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t)) { f.SetValue(c, Activator.CreateInstance(t)); continue; }
				if (f.IsDefined(typeof(HideInInspector), true)) continue;
				if (t != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t))) continue;
				var child = new GameObject(f.Name);
				child.m_IsPrefab = c.gameObject.m_IsPrefab;
				child.transform.SetParent(c.transform, false);
				if (t == typeof(GameObject)) f.SetValue(c, child);
				else if (t == typeof(Transform)) f.SetValue(c, child.transform);
				else f.SetValue(c, Lifecycle.Add(child, t, false));
			}
		}

		internal static GameObject CloneTree(GameObject src, Transform parent, Vector3? pos, Quaternion? rot)
		{
			var map = new Dictionary<object, object>();
			GameObject copy = Copy(src, map);
			copy.name = src.name + "(Clone)";
			// A clone of an object marked as a prefab comes out active even when that prefab is
			// inactive. Unity's Instantiate gives every clone the source's own activeSelf, so an
			// inactive original gives an inactive clone.
			copy.m_ActiveSelf = src.m_ActiveSelf || src.m_IsPrefab;
			foreach (var pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			if (parent != null)
			{
				copy.transform.m_Parent = parent;
				parent.m_Children.Add(copy.transform);
			}
			if (pos != null)
			{
				copy.transform.position = pos.Value;
				copy.transform.rotation = rot.Value;
			}
			else if (parent == null)
			{
				copy.transform.localPosition = src.transform.position;
				copy.transform.localRotation = src.transform.rotation;
			}
			if (copy.activeInHierarchy) Lifecycle.Activation(copy, true);
			return copy;
		}

		static GameObject Copy(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.m_ActiveSelf = src.m_ActiveSelf;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = g;
				g.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.m_Children)
			{
				GameObject d = Copy(child.gameObject, map);
				d.transform.m_Parent = g.transform;
				g.transform.m_Children.Add(d.transform);
			}
			return g;
		}

		// A game script keeps what Unity serializes; an engine or widget stand-in keeps all its state.
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			bool script = from is MonoBehaviour;
			if (from is Behaviour) ((Behaviour)to).m_Enabled = ((Behaviour)from).m_Enabled;
			foreach (FieldInfo f in Fields(from.GetType()))
			{
				if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
				if (script && !(Serialized(f) && Serializable(f.FieldType))) continue;
				f.SetValue(to, Value(f.GetValue(from), map, 0, script));
			}
		}

		static object Value(object v, Dictionary<object, object> map, int depth, bool script)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (v is Array)
			{
				var a = (Array)v;
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), map, depth + 1, script), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Value(e, map, depth + 1, script));
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsValueType && depth < 10 && t.Namespace != "System")
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(Declared))
						if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && (!script || ((f.Attributes & FieldAttributes.NotSerialized) == 0 && Serializable(f.FieldType))))
							f.SetValue(n, Value(f.GetValue(v), map, depth + 1, script));
				return n;
			}
			return v;
		}
	}
}
