// Stand-in for NGUI's UIEventListener: turns the OnClick/OnPress/OnDrag/OnScroll messages into delegate calls.
using UnityEngine;

public class UIEventListener : Behaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void FloatDelegate(GameObject go, float delta);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	/// <summary>
	/// Only four of NGUI's listener delegates exist here; hover, select, submit, drop and key
	/// events have no delegate in this stub.
	/// </summary>
	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;
	public FloatDelegate onScroll;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
