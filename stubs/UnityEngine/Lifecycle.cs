// Stand-in for Unity's message dispatch: Awake/OnEnable/OnDisable/OnDestroy, SendMessage and AddComponent.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

		// Methods of that name with at most one parameter, most derived first, private ones of base classes too.
		internal static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (!s_Methods.TryGetValue((type, name), out found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetMethods(All).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
				s_Methods[(type, name)] = found = list.ToArray();
			}
			return found;
		}
		internal static bool Has(Component c, string name) { return Find(c.GetType(), name).Length > 0; }

		// Calls the method as Unity does: an IEnumerator result runs as a coroutine, an exception is logged.
		internal static object Invoke(Component c, string name, object arg, bool hasArg)
		{
			MethodInfo[] ms = Find(c.GetType(), name);
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms.FirstOrDefault();
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			if (args != null && arg == null && m.GetParameters()[0].ParameterType.IsValueType)
				args[0] = Activator.CreateInstance(m.GetParameters()[0].ParameterType);
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
		internal static void Call(Component c, string name)
		{
			if (!Has(c, name)) return;
			object r = Invoke(c, name, null, false);
			if (r is IEnumerator && c is MonoBehaviour) Coroutines.Start((MonoBehaviour)c, (IEnumerator)r);
		}
		internal static bool Send(Component c, string name, object arg)
		{
			if (c.m_Destroyed || !Has(c, name)) return false;
			object r = Invoke(c, name, arg, arg != null);
			if (r is IEnumerator && c is MonoBehaviour) Coroutines.Start((MonoBehaviour)c, (IEnumerator)r);
			return true;
		}

		internal static Component Add(GameObject go, Type type, bool fill)
		{
			if (type == typeof(Transform) || type.IsAbstract) throw new ArgumentException("Can't add component of type " + type.Name);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (fill && c is MonoBehaviour) Cloner.Fill((MonoBehaviour)c);
			if (go.activeInHierarchy) Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			if (!(c is Behaviour) || c.m_Destroyed) return;
			var b = (Behaviour)c;
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				Call(b, "Awake");
			}
			if (b.m_Enabled && !b.m_Destroyed && b.m_GameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		// The object's activeInHierarchy changed: walk it and the children that follow it.
		internal static void Activation(GameObject go, bool on)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (go.activeInHierarchy != on) return;
				if (on) Wake(c);
				else
				{
					if (c is Behaviour && c.m_Awoken && ((Behaviour)c).m_Enabled && !c.m_Destroyed) Call(c, "OnDisable");
					if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf && !child.m_GameObject.m_Destroyed) Activation(child.m_GameObject, on);
		}

		// Removes the component now: OnDisable and OnDestroy where Awake ran.
		internal static void Kill(Component c)
		{
			if (c.m_Destroyed) return;
			if (c is Behaviour && c.m_Awoken)
			{
				if (((Behaviour)c).m_Enabled && c.m_GameObject.activeInHierarchy) Call(c, "OnDisable");
				Call(c, "OnDestroy");
			}
			if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
			c.m_Destroyed = true;
			c.m_GameObject.m_Components.Remove(c);
		}
		internal static void Kill(GameObject go)
		{
			if (go.m_Destroyed) return;
			foreach (Transform child in go.transform.m_Children.ToArray()) Kill(child.m_GameObject);
			foreach (Component c in go.m_Components.ToArray())
				if (!(c is Transform)) Kill(c);
			go.transform.Detach();
			go.m_Destroyed = true;
			go.transform.m_Destroyed = true;
			EngineLoop.Unregister(go);
		}
	}
}
