// Stand-in for NGUI's UIScrollView: the wheel moves the content; drags are not modelled.
using UnityEngine;

public class UIScrollView : Behaviour
{
	bool m_Moved;
	Vector3 m_StartPos;
	Vector2 m_StartOffset;

	// Press and drag move the content by the touch's delta, which the stand-in does not keep.
	public void Press(bool pressed)
	{
	}

	public void Drag()
	{
	}

	public void Scroll(float delta)
	{
		MoveRelative(new Vector3(0f, -delta, 0f));
	}

	public void ResetPosition()
	{
		if (!m_Moved) return;
		transform.localPosition = m_StartPos;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = m_StartOffset;
	}

	// As NGUI does: the content's transform moves and the panel's clip offset the other way.
	void MoveRelative(Vector3 offset)
	{
		UIPanel panel = GetComponent<UIPanel>();
		if (!m_Moved)
		{
			m_StartPos = transform.localPosition;
			if (panel != null) m_StartOffset = panel.clipOffset;
			m_Moved = true;
		}
		transform.localPosition += offset;
		if (panel != null) panel.clipOffset -= new Vector2(offset.x, offset.y);
	}
}
