using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 購買聖物: the button (this object's collider) that buys a random relic not yet owned for
/// TransCrystal. Each relic owned adds one crystal to the price, so the first costs the one crystal
/// that tutorial mission 6 pays for tutorial mission 7's purchase. The relic is rolled when the
/// price is shown.
/// </summary>
public class AFBuyItem : MonoBehaviour {

	public ArtifactShow m_ShowPanel;
	public UILabel m_SpendLabel;

	int m_Next = -1;

	bool IsOwned(int i_AFNumber) {
		for (int i = 0; i < ArtifactForm.instance.GetAFHaveCount(); i++) {
			if (int.Parse(ArtifactForm.instance.GetAFHave(i, 0)) == i_AFNumber)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Rolls the next relic if none is rolled: -1 when all are owned.
	/// </summary>
	int NextAF() {
		if (m_Next >= 0 && !IsOwned(m_Next))
			return m_Next;
		List<int> _left = new List<int>();
		for (int i = 0; i < ArtifactForm.instance.m_AFData.GetLength(0); i++) {
			if (!IsOwned(i))
				_left.Add(i);
		}
		m_Next = _left.Count == 0 ? -1 : _left[Random.Range(0, _left.Count)];
		return m_Next;
	}

	double Price() {
		return ArtifactForm.instance.GetAFHaveCount() + 1;
	}

	void OnEnable() {
		SetSpendLabel();
	}

	public void SetSpendLabel() {
		int _af = NextAF();
		if (_af < 0) {
			m_SpendLabel.text = TextLocalization.Language.text("maxlv");
			return;
		}
		m_SpendLabel.text = Price().ToString();
	}

	void OnClick() {
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		int _af = NextAF();
		if (_af < 0)
			return;
		if (!PXSave.canAfford(InGameCurrency.TransCrystal, Price())) {
			TextEffect.Notice(TextLocalization.Language.text("cannotAfford"));
			return;
		}
		GetComponent<BoxCollider>().enabled = false;
		Loading.WaitShow();
		ElbeTix.GameServer.itemQuery(new ElbeTix.ItemQuery(ElbeTix.ItemAction.buy, "AF" + _af.ToString("000"), 1), OnBuy);
	}

	void OnBuy(string error, string message) {
		Loading.Hide();
		if (error != null) {
			GetComponent<BoxCollider>().enabled = true;
			TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
			return;
		}
		int _af = m_Next;
		double _price = Price();
		ArtifactForm _form = ArtifactForm.instance;
		int _slot = _form.m_AFHaveCount;
		_form.m_AFHave[_slot, 0] = _af.ToString();
		_form.m_AFHave[_slot, 1] = "AF" + _af.ToString("000");
		_form.m_AFHave[_slot, 2] = "1";
		_form.m_AFHaveCount++;

		PXSave.pay(InGameCurrency.TransCrystal, _price);
		ElbeTix.GameServer.statsQuery(new ElbeTix.StatsQuery(ElbeTix.StatsAction.spend, "TransCrystal", _price), PxTapGameControl.instance.UpdateUI);

		PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFItem[_slot].SetInfor(_af);
		m_ShowPanel.Show(_af);
		PxTapGameControl.instance.UIUpdateNOW();
		PXSave.save(true);
	}

	/// <summary>
	/// The same purchase as a click, for the tutorial.
	/// </summary>
	public void TeachBuyAF() {
		OnClick();
	}
}
