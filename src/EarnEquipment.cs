using UnityEngine;

/// <summary>
/// Shows what a box bought in the limited-time shop held, one tile per item.
/// </summary>
public class EarnEquipment : MonoBehaviour {

	public EquipmentItem[] m_Item;
	public GameObject m_CloseBtn;

	void Start() {
		UIEventListener.Get(m_CloseBtn).onClick = go => gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens with the first i_Count tiles, which EquipmentShop has filled.
	/// </summary>
	public void SetBoxEM(int i_Count) {
		for (int i = i_Count; i < m_Item.Length; i++) {
			m_Item[i].CloseUI();
		}
		gameObject.SetActive(true);
	}
}
