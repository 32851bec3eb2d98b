// Stand-in for NGUI's UITooltip: shows or hides the text on the scene's tooltip label.
using UnityEngine;

public class UITooltip : Behaviour
{
	static UITooltip m_Instance;

	public UILabel text;

	void Awake() { m_Instance = this; }

	public static void Show(string tooltipText)
	{
		if (m_Instance == null || m_Instance.text == null) return;
		m_Instance.text.text = tooltipText;
		m_Instance.text.gameObject.SetActive(true);
	}

	public static void Hide()
	{
		if (m_Instance == null || m_Instance.text == null) return;
		m_Instance.text.gameObject.SetActive(false);
	}
}
