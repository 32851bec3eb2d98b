// Stand-in for NGUI's UIProgressBar: keeps its value, clamped to 0..1.
using UnityEngine;

public class UIProgressBar : Behaviour
{
	float m_Value = 1f;

	public float value
	{
		get { return m_Value; }
		set { m_Value = Mathf.Clamp01(value); }
	}
}
