// Stand-in for NGUI's UIToggle: keeps whether it is checked.
using UnityEngine;

public class UIToggle : Behaviour
{
	public bool value;
}
