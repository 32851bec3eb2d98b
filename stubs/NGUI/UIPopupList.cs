// Stand-in for NGUI's UIPopupList: keeps the chosen item.
using UnityEngine;

public class UIPopupList : Behaviour
{
	public string value;
}
