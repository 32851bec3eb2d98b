// Stand-in for NGUI's UIButtonColor: tints the object's widget grey while disabled.
using UnityEngine;

public class UIButtonColor : Behaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	Color m_DefaultColor;
	bool m_Init;

	public void SetState(State state, bool instant)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget == null) return;
		if (!m_Init)
		{
			m_DefaultColor = widget.color;
			m_Init = true;
		}
		widget.color = (state == State.Disabled) ? Color.grey : m_DefaultColor;
	}
}
