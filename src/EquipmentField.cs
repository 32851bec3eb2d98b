using UnityEngine;

/// <summary>
/// 裝備面板: the equipment totals, and the list that opens the storage (HeroEquipmentStock) and the
/// bonus-point stages (EquipmentLevelUP: relics, skills, equipment).
/// </summary>
public class EquipmentField : MonoBehaviour {

	public HeroEquipmentStock m_EmStockUI;
	public EquipmentLevelUP m_LevelUPUI;
	public GameObject m_ListBtn;
	public GameObject m_ListPanel;
	public GameObject m_StockBtn;
	/// <summary>
	/// Bonus-point buttons, by EquipmentLevelUP type: relics, skills, equipment.
	/// </summary>
	public GameObject[] m_LevelUPBtn;
	/// <summary>
	/// All damage, crit damage, coins, money monster coins, crit, tap damage.
	/// </summary>
	public UILabel[] m_ValueTxt;

	void Start() {
		UIEventListener.Get(m_ListBtn).onClick = OnListClick;
		UIEventListener.Get(m_StockBtn).onClick = OnStockClick;
		for (int i = 0; i < m_LevelUPBtn.Length; i++) {
			UIEventListener.Get(m_LevelUPBtn[i]).onClick = OnLevelUPClick;
		}
	}

	public void OpenUI() {
		SetValue();
		m_ListPanel.SetActive(false);
		gameObject.SetActive(true);
	}

	public void CloseUI() {
		gameObject.SetActive(false);
	}

	public void SetValue() {
		m_ValueTxt[0].text = TextLocalization.Language.text("cohtap032") + "+" + EquipmentForm.GetAllDamage() + "%";
		m_ValueTxt[1].text = TextLocalization.Language.text("cohtap127") + EquipmentForm.GetCrityDamage() + "%";
		m_ValueTxt[2].text = TextLocalization.Language.text("cohtap126") + EquipmentForm.GetAddCoin() + "%";
		m_ValueTxt[3].text = TextLocalization.Language.text("cohtap118") + EquipmentForm.GetMoneyCoin() + "%";
		m_ValueTxt[4].text = TextLocalization.Language.text("cohtap123") + EquipmentForm.GetCrity() + "%";
		m_ValueTxt[5].text = TextLocalization.Language.text("cohtap125") + EquipmentForm.GetTouchDamage() + "%";
	}

	void OnListClick(GameObject i_go) {
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		m_ListPanel.SetActive(!m_ListPanel.activeSelf);
	}

	void OnStockClick(GameObject i_go) {
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		m_ListPanel.SetActive(false);
		m_EmStockUI.OpenUI();
	}

	void OnLevelUPClick(GameObject i_go) {
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		m_ListPanel.SetActive(false);
		m_LevelUPUI.OpenUI(System.Array.IndexOf(m_LevelUPBtn, i_go));
	}

	public void TeachListOpen() {
		OnListClick(m_ListBtn);
	}

	public void TeachOpenStock() {
		OnStockClick(m_StockBtn);
	}
}
