using UnityEngine;

/// <summary>
/// The custom match setup; Mode is the room mode chosen, 0 while browsing the room list.
/// </summary>
public class CustomizeMatch : MonoBehaviour {

	public static int Mode;
}
