// Stand-in for NGUI's EventDelegate: a callback, or a method named on a target, run from a list.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback m_Callback;
	MonoBehaviour m_Target;
	string m_MethodName;

	public EventDelegate(Callback call)
	{
		m_Callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		m_Target = target;
		m_MethodName = methodName;
	}

	public void Execute()
	{
		if (m_Callback != null)
		{
			m_Callback();
			return;
		}
		if (m_Target == null) return;
		MethodInfo method = m_Target.GetType().GetMethod(m_MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
		method.Invoke(m_Target, null);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		// A copy, as a callback may change the list.
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}
}
