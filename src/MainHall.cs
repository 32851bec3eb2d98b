using UnityEngine;

/// <summary>
/// The multiplayer hall; MjTitleUIPlus tells whether the joined room shows the "plus" title.
/// </summary>
public class MainHall : MonoBehaviour {

	public static bool MjTitleUIPlus;
}
