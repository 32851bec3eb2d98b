// Stand-in for NGUI's UILabel: keeps its text and style settings exactly as set.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }

	public string text = "";
	public int fontSize = 16;
	public NGUIText.Alignment alignment;
	public Effect effectStyle;
	public Color effectColor = Color.black;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
	public int maxLineCount;
}
