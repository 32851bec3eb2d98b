using UnityEngine;

/// <summary>
/// 角色技能面板: the hero row, the six skill rows and the reincarnation row.
/// </summary>
public class CharacterSkillField : MonoBehaviour {

	public HeroItem m_HeroItem;
	public HeroSkillItem[] m_HeroSkillItem;
	public HeroReincarnItem m_HeroReItem;

	public void OpenUI() {
		gameObject.SetActive(true);
	}

	public void CloseUI() {
		gameObject.SetActive(false);
	}
}
