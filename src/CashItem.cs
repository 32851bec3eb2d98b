using UnityEngine;
using ElbeTix;

/// <summary>
/// A paid skill of OtherItemField, bought for m_Gem gems: the purchase starts cash skill m_Number
/// (PxTapGameControl.StartSkill), whose timer the panel then shows.
/// </summary>
public class CashItem : MonoBehaviour {

	public int m_Number;
	public int m_Gem;
	public UILabel m_PriceTxt;
	public GameObject m_Btn;

	void Start() {
		UIEventListener.Get(m_Btn).onClick = OnBuyClick;
	}

	void OnEnable() {
		SetCashItem();
	}

	public void SetCashItem() {
		m_PriceTxt.text = m_Gem.ToString("N0");
	}

	void OnBuyClick(GameObject i_go) {
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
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
}
