using System;
using UnityEngine;

/// <summary>
/// One skill row of CharacterSkillField (skill m_SkillNumber of the current hero): its name, icon
/// and level, and the button that learns its next level once the hero reaches the skill's unlock
/// level.
/// </summary>
public class HeroSkillItem : MonoBehaviour {

	public int m_SkillNumber;

	public UISprite m_Icon;
	public UILabel m_NameTxt;
	public UILabel m_LvTxt;
	public GameObject m_Btn;
	public UILabel m_BtnTitle;

	void Start() {
		UIEventListener.Get(m_Btn).onClick = OnLvUpClick;
	}

	public void SetItem(int i_Character, int i_HeroLv, int i_SkillLv, double i_Coin) {
		m_Icon.spriteName = HeroSkillForm.GetSkillIconName(i_Character, m_SkillNumber);
		m_NameTxt.text = HeroSkillForm.GetSkillName(i_Character, m_SkillNumber);
		m_LvTxt.text = i_SkillLv.ToString();
		bool _open = i_HeroLv >= HeroSkillForm.GetUnlockLevel(m_SkillNumber);
		m_Btn.GetComponent<UISprite>().color = _open ? Color.white : Color.gray;
		m_Btn.GetComponent<BoxCollider>().enabled = _open;
		m_BtnTitle.text = _open ? TextLocalization.Language.text("cohtap103")
			: TextLocalization.Language.text("cohtap316").Replace("[X]", HeroSkillForm.GetUnlockLevel(m_SkillNumber).ToString());
	}

	void OnLvUpClick(GameObject i_go) {
		// The coin price of a skill level is not known yet.
		throw new NotImplementedException();
	}
}
