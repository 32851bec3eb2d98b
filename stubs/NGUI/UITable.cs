// Stand-in for NGUI's UITable: lays out its active children in a row, each as wide as its widget.
using UnityEngine;

public class UITable : Behaviour
{
	public bool repositionNow
	{
		set { if (value) enabled = true; }
	}

	void Update()
	{
		Reposition();
		enabled = false;
	}

	public void Reposition()
	{
		float x = 0f;
		foreach (Transform t in transform)
		{
			if (!t.gameObject.activeSelf) continue;
			UIWidget w = t.GetComponent<UIWidget>();
			float width = (w != null) ? w.width : 0f;
			t.localPosition = new Vector3(x, 0f, t.localPosition.z);
			x += width;
		}
	}
}
