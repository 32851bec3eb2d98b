// Stand-in for NGUI's UIPanel: keeps its clip region and offset; clips nothing.
using UnityEngine;

public class UIPanel : Behaviour
{
	public Vector2 clipOffset;
	public Vector4 baseClipRegion;

	public Transform cachedTransform
	{
		get { return transform; }
	}

	// x, y are the lower-left corner; the region is kept as centre and size.
	public void SetRect(float x, float y, float width, float height)
	{
		baseClipRegion = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
	}
}
