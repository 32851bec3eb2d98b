// Stand-in for NGUI's UIWidget: keeps colour, size and depth; draws nothing.
using UnityEngine;

/// <summary>
/// Keeps colour, size and depth as plain fields; mainTexture here always gives null and ignores
/// what is set.
/// </summary>
public class UIWidget : Behaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public virtual Texture mainTexture
	{
		get { return null; }
		set { }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}

	public Vector2 localSize
	{
		get { return new Vector2(width, height); }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}
