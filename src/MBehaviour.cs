using UnityEngine;

/// <summary>
/// MonoBehaviour with the shortcuts the game's list items and panels use.
/// </summary>
public class MBehaviour : MonoBehaviour
{
	/// <summary>
	/// Shows or hides this object.
	/// </summary>
	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}
}
