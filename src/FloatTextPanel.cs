/*
 * Keeps a fixed pool of FloatText labels and one shared effect label, reached through the static
 * instance that Awake sets. FloatShow hands each request to the next pool slot in turn, so Awake
 * must run before any static call.
 */
using UnityEngine;

public class FloatTextPanel : MonoBehaviour
{
	/// <summary>
	/// An entry in m_DmgColors that can be edited in the Inspector; FloatShow reads only Color.
	/// </summary>
	[System.Serializable]
	public struct DamageColor
	{
		public Color Color;

		public string ColorRemark;
	}

	public static FloatTextPanel instance;

	public GameObject m_TextObj;

	private FloatText[] m_FloatText;

	public int m_MaxCount;

	public UILabel m_EffectTxt;

	private int m_Count;

	public DamageColor[] m_DmgColors;

	private void Awake()
	{
		instance = this;
		// Slot 0 reuses m_TextObj's own FloatText and the other slots are clones, so m_MaxCount
		// must be at least 1.
		m_FloatText = new FloatText[m_MaxCount];
		m_FloatText[0] = m_TextObj.GetComponent<FloatText>();
		for (int i = 1; i < m_MaxCount; i++)
		{
			m_FloatText[i] = Object.Instantiate(m_FloatText[0]);
			m_FloatText[i].transform.parent = base.transform;
			// Setting transform.parent keeps the world scale, so the local scale is reset to 1
			// afterwards.
			m_FloatText[i].transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	public static void FloatShow(string i_Text, int i_Size, int i_Color, Vector3 i_Position, float i_AlphaSpeed, float i_MoveSpeed, Vector3 i_ShowPos, bool i_isOutline = true)
	{
		// i_Color indexes m_DmgColors. Slots rotate: with m_MaxCount 3, calls use slots 0, 1, 2,
		// 0, reusing the oldest label.
		Color color = instance.m_DmgColors[i_Color].Color;
		instance.m_FloatText[instance.m_Count].Show(i_Text, i_Size, color, i_Position, i_AlphaSpeed, i_MoveSpeed, i_ShowPos, i_isOutline);
		instance.m_Count++;
		if (instance.m_Count >= instance.m_MaxCount)
		{
			instance.m_Count = 0;
		}
	}

	public static void EffectTxtShow(string i_Text, int i_Size, Color i_Color, Vector3 i_Position)
	{
		NguiUtil.SetText(instance.m_EffectTxt, i_Text);
		instance.m_EffectTxt.fontSize = i_Size;
		NguiUtil.SetColor(instance.m_EffectTxt, i_Color);
		// Sets the world position, unlike FloatText, which sets a local one.
		instance.m_EffectTxt.transform.position = i_Position;
		instance.m_EffectTxt.SetActive(true);
	}

	/// <summary>
	/// Changes the text and size without moving or showing the label.
	/// </summary>
	public static void EffectTxtSet(string i_Text, int i_Size)
	{
		NguiUtil.SetText(instance.m_EffectTxt, i_Text);
		instance.m_EffectTxt.fontSize = i_Size;
	}

	public static void EffectTxtClose()
	{
		instance.m_EffectTxt.SetActive(false);
	}
}
