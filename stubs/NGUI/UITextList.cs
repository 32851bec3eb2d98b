// Stand-in for NGUI's UITextList: keeps its lines (paragraphs) and shows them on its label.
using System.Collections.Generic;
using UnityEngine;

public class UITextList : Behaviour
{
	public UILabel textLabel;
	public int paragraphHistory = 100;
	public readonly List<string> paragraphs = new List<string>();

	public void Add(string text)
	{
		paragraphs.Add(text);
		if (paragraphs.Count > paragraphHistory) paragraphs.RemoveAt(0);
		UpdateLabel();
	}

	public void Clear()
	{
		paragraphs.Clear();
		UpdateLabel();
	}

	void UpdateLabel()
	{
		UILabel label = (textLabel != null) ? textLabel : GetComponent<UILabel>();
		if (label != null) label.text = string.Join("\n", paragraphs);
	}
}
