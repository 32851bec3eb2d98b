// Stand-in for NGUI's UIButton: runs its onClick list when clicked while it and its collider are enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		Collider col = GetComponent<Collider>();
		if (enabled && (col == null || col.enabled)) EventDelegate.Execute(onClick);
	}
}
