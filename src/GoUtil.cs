using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shortcuts for game objects, run on a hidden object of their own so that they need no caller's
/// coroutines.
/// </summary>
public static class GoUtil
{
	private class Runner : MonoBehaviour
	{
	}

	private static Runner m_Runner;

	internal static MonoBehaviour runner
	{
		get
		{
			if (m_Runner == null) { m_Runner = new GameObject("GoUtil").AddComponent<Runner>(); }
			return m_Runner;
		}
	}

	public static void SetActive(GameObject[] objects, bool active)
	{
		foreach (GameObject go in objects) { go.SetActive(active); }
	}

	public static void SetActive(Component[] components, bool active)
	{
		foreach (Component c in components) { c.gameObject.SetActive(active); }
	}

	/// <summary>
	/// Calls action after seconds; realtime waits on unscaled time.
	/// </summary>
	public static void Delay(Action action, float seconds, bool realtime)
	{
		runner.StartCoroutine(DelayCall(action, seconds, realtime));
	}

	private static IEnumerator DelayCall(Action action, float seconds, bool realtime)
	{
		if (realtime) { yield return new WaitForSecondsRealtime(seconds); }
		else { yield return new WaitForSeconds(seconds); }
		action();
	}

	/// <summary>
	/// Moves the object in a straight line to position over time seconds.
	/// </summary>
	public static void MoveTo(this GameObject go, Vector3 position, float time)
	{
		runner.StartCoroutine(Move(go.transform, position, time));
	}

	private static IEnumerator Move(Transform t, Vector3 position, float time)
	{
		Vector3 from = t.position;
		for (float passed = 0f; passed < time; passed += Time.deltaTime)
		{
			t.position = Vector3.Lerp(from, position, passed / time);
			yield return null;
		}
		t.position = position;
	}
}
