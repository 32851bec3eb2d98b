using UnityEngine;

/// <summary>
/// A relic's detail: name, level against the max level, and its two bonus values at that level
/// (data columns 4 + (lv-1)·6 and 5 + (lv-1)·7, as AFItem reads them).
/// </summary>
public class AFInfo : MonoBehaviour {

	public UILabel m_NameTxt;
	public UILabel m_LvTxt;
	public UILabel m_Value1Txt;
	public UILabel m_Value2Txt;
	public GameObject m_CloseBtn;

	void Start() {
		UIEventListener.Get(m_CloseBtn).onClick = go => gameObject.SetActive(false);
	}

	/// <summary>
	/// i_AFNumber is the relic's data row, i_ItemNumber its owned slot.
	/// </summary>
	public void OpenUI(int i_AFNumber, int i_ItemNumber) {
		ArtifactForm _form = ArtifactForm.instance;
		int _lv = int.Parse(_form.GetAFHave(i_ItemNumber, 2));
		int _max = int.Parse(_form.GetAFData(i_AFNumber, 3));
		m_NameTxt.text = TextLocalization.Language.text(_form.GetAFData(i_AFNumber, 1));
		m_LvTxt.text = "Lv " + _lv + (_max > 9000 ? string.Empty : " / " + _max);
		m_Value1Txt.text = (float.Parse(_form.GetAFData(i_AFNumber, 4)) + (_lv - 1) * float.Parse(_form.GetAFData(i_AFNumber, 6))).ToString();
		m_Value2Txt.text = "+" + (int.Parse(_form.GetAFData(i_AFNumber, 5)) + (_lv - 1) * int.Parse(_form.GetAFData(i_AFNumber, 7))) + "% " + TextLocalization.Language.text("cohtap032");
		gameObject.SetActive(true);
	}
}
