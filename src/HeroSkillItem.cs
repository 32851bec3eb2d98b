using System;
using UnityEngine;

/// <summary>
/// One skill row of CharacterSkillField (skill m_SkillNumber of the current hero): its name, icon
/// and level, and the button that learns its next level once the hero reaches the skill's unlock
/// level. A level costs the skill's HeroSkillForm.GetSKspace times the hero's current level-up
/// cost, times the level bought.
/// </summary>
public class HeroSkillItem : MonoBehaviour {

	public int m_SkillNumber;

	public UISprite m_Icon;
	public UILabel m_NameTxt;
	public UILabel m_LvTxt;
	public GameObject m_Btn;
	public UILabel m_BtnTitle;
	public UILabel m_SpendCoinTxt;

	void Start() {
		UIEventListener.Get(m_Btn).onClick = OnLvUpClick;
	}

	public void SetItem(int i_Character, int i_HeroLv, int i_SkillLv, double i_Coin) {
		m_Icon.spriteName = HeroSkillForm.GetSkillIconName(i_Character, m_SkillNumber);
		m_NameTxt.text = HeroSkillForm.GetSkillName(i_Character, m_SkillNumber);
		m_LvTxt.text = i_SkillLv.ToString();
		bool _open = i_HeroLv >= HeroSkillForm.GetUnlockLevel(m_SkillNumber);
		m_SpendCoinTxt.text = _open ? ACValue.instance.SetString(Price(i_SkillLv)) : string.Empty;
		bool _afford = _open && i_Coin >= Price(i_SkillLv);
		m_Btn.GetComponent<UISprite>().color = _afford ? Color.white : Color.gray;
		m_Btn.GetComponent<BoxCollider>().enabled = _afford;
		m_BtnTitle.text = _open ? TextLocalization.Language.text("cohtap103")
			: TextLocalization.Language.text("cohtap316").Replace("[X]", HeroSkillForm.GetUnlockLevel(m_SkillNumber).ToString());
	}

	double Price(int i_SkillLv) {
		return Math.Floor(HeroSkillForm.GetSKspace(m_SkillNumber) * HeroForm.instance.GetSpendCoin() * (i_SkillLv + 1));
	}

	void OnLvUpClick(GameObject i_go) {
		int _lv = HeroSkillForm.GetSkillLv(m_SkillNumber);
		if ((int)HeroForm.instance.m_CharacterLV < HeroSkillForm.GetUnlockLevel(m_SkillNumber) || (double)PXSave.instance.coin < Price(_lv)) { return; }
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("LevelUp");
		PXSave.pay(InGameCurrency.coin, Price(_lv));
		HeroSkillForm.instance.m_SkillLv[m_SkillNumber] = _lv + 1;
		// The first level puts the skill's button on the bar, ready.
		if (HeroSkillForm.GetSkillState(m_SkillNumber) == 0) { HeroSkillForm.instance.m_SkillState[m_SkillNumber] = 1; }
		PxTapGameControl.instance.m_Clontrol.m_HeroSkill[m_SkillNumber].SetSkill(PxTapGameControl.instance.m_Character);
		PxTapGameControl.instance.UIUpdateNOW();
	}
}
