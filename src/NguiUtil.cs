using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shortcuts for NGUI widgets.
/// </summary>
public static class NguiUtil
{
	private static Dictionary<UIWidget, Coroutine> m_Tweens = new Dictionary<UIWidget, Coroutine>();

	public static void SetActive(this UIWidget widget, bool active)
	{
		widget.gameObject.SetActive(active);
	}

	public static void SetColor(this UIWidget widget, Color color)
	{
		widget.color = color;
	}

	public static void SetText(this UILabel label, string text)
	{
		label.text = text;
	}

	public static void SetSprite(this UISprite sprite, string spriteName)
	{
		sprite.spriteName = spriteName;
	}

	/// <summary>
	/// Scales the widget evenly to size, changing the scale by speed per second; a new tween of
	/// the same widget replaces the running one. ignoreTimeScale runs it on unscaled time.
	/// </summary>
	public static void TweenSize(this UIWidget widget, float size, float speed, bool ignoreTimeScale)
	{
		Coroutine running;
		if (m_Tweens.TryGetValue(widget, out running) && running != null) { GoUtil.runner.StopCoroutine(running); }
		m_Tweens[widget] = GoUtil.runner.StartCoroutine(Tween(widget, size, speed, ignoreTimeScale));
	}

	private static IEnumerator Tween(UIWidget widget, float size, float speed, bool ignoreTimeScale)
	{
		Transform t = widget.transform;
		while (t.localScale.x != size)
		{
			float step = speed * (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
			float s = Mathf.MoveTowards(t.localScale.x, size, step);
			t.localScale = new Vector3(s, s, s);
			yield return null;
		}
		m_Tweens.Remove(widget);
	}
}
