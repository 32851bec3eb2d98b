using UnityEngine;
using ElbeTix;

/// <summary>
/// A paid skill of OtherItemField: an owned one (server item 101 + 10 * m_Number, bought ones with an
/// "s") is used first, else it is bought for m_Gem gems; either starts cash skill m_Number
/// (PxTapGameControl.StartSkill), whose timer the panel then shows.
/// </summary>
public class CashItem : MonoBehaviour {

	public int m_Number;
	public int m_Gem;
	public UILabel m_PriceTxt;
	public UILabel m_CountTxt;
	public GameObject m_Btn;

	void Start() {
		UIEventListener.Get(m_Btn).onClick = OnBuyClick;
	}

	void OnEnable() {
		SetCashItem();
	}

	// PxTapGameControl.m_ItemCashItem01..07, the owned count of this item.
	ref GameSecurity.safeInt Owned() {
		switch (m_Number) {
			case 0: return ref PxTapGameControl.instance.m_ItemCashItem01;
			case 1: return ref PxTapGameControl.instance.m_ItemCashItem02;
			case 2: return ref PxTapGameControl.instance.m_ItemCashItem03;
			case 3: return ref PxTapGameControl.instance.m_ItemCashItem04;
			case 4: return ref PxTapGameControl.instance.m_ItemCashItem05;
			case 5: return ref PxTapGameControl.instance.m_ItemCashItem06;
			default: return ref PxTapGameControl.instance.m_ItemCashItem07;
		}
	}

	public void SetCashItem() {
		m_PriceTxt.text = m_Gem.ToString("N0");
		m_CountTxt.text = ((int)Owned()).ToString();
	}

	void OnBuyClick(GameObject i_go) {
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		if (Owned() > 0) {
			string _name = (101 + 10 * m_Number).ToString();
			Loading.WaitShow();
			GameServer.itemQuery(new ItemQuery(ItemAction.use, GameServer.ItemList[_name].AsInt > 0 ? _name : _name + "s", 1), OnUse);
			return;
		}
		ConfirmationWindow.Create(TextLocalization.Language.text("buy"), new ItemCost(InGameCurrency.gem, m_Gem), OnBuy);
	}

	void OnBuy(bool i_Yes) {
		if (!i_Yes)
			return;
		if (!PXSave.canAfford(InGameCurrency.gem, m_Gem)) {
			TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
			return;
		}
		PXSave.pay(InGameCurrency.gem, m_Gem);
		GameServer.statsQuery(new StatsQuery(StatsAction.spend, "gem", m_Gem), PxTapGameControl.instance.NowUpdateUI);
		PxTapGameControl.instance.StartSkill(m_Number);
		PXSave.save(true);
	}

	void OnUse(string err, string message) {
		Loading.Hide();
		if (err != null) {
			TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
			return;
		}
		Owned() -= 1;
		SetCashItem();
		PxTapGameControl.instance.StartSkill(m_Number);
		PXSave.save(true);
	}
}
