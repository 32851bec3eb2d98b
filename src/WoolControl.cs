using UnityEngine;

/// <summary>
/// The wool sheared off the monster, lying under it: Set shows the share of the piles that its
/// damage has sheared (0 none, 1 all), and the coins of a kill fly from there.
/// </summary>
public class WoolControl : MonoBehaviour {

	public static WoolControl Instance;

	/// <summary>
	/// The wool piles, shown in this order as the share grows.
	/// </summary>
	public GameObject[] m_Wools;

	/// <summary>
	/// Where coins, gems and crystals won from the monster start their flight.
	/// </summary>
	public static Vector3 Posinion {
		get { return Instance.transform.position; }
	}

	void Awake() {
		Instance = this;
	}

	public static void Set(float i_Value) {
		int _count = Mathf.RoundToInt(Mathf.Clamp01(i_Value) * Instance.m_Wools.Length);
		for (int i = 0; i < Instance.m_Wools.Length; i++) {
			Instance.m_Wools[i].SetActive(i < _count);
		}
	}
}
