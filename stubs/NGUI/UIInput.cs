// Stand-in for NGUI's UIInput: keeps its value, shows it on its label, runs onChange when it changes and onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : Behaviour
{
	UILabel m_Label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public bool isSelected;

	string m_Value = "";

	// The label under the input, as the scene would have it.
	public UILabel label
	{
		get
		{
			if (m_Label == null) m_Label = GetComponentInChildren<UILabel>(true);
			if (m_Label == null)
			{
				GameObject go = new GameObject("Label");
				go.transform.SetParent(transform, false);
				m_Label = go.AddComponent<UILabel>();
			}
			return m_Label;
		}
		set { m_Label = value; }
	}

	public string value
	{
		get { return m_Value; }
		set
		{
			bool changed = m_Value != (value ?? "");
			m_Value = value ?? "";
			label.text = m_Value;
			if (changed) EventDelegate.Execute(onChange);
		}
	}

	// What the keyboard's enter key does.
	public void Submit()
	{
		EventDelegate.Execute(onSubmit);
	}
}
