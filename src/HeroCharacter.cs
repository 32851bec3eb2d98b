using UnityEngine;

/// <summary>
/// The hero figure on the pasture: one figure per hero, the one of PxTapGameControl.m_Character
/// shown.
/// </summary>
public class HeroCharacter : MonoBehaviour {

	static HeroCharacter instance;

	public GameObject[] m_Hero;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Shows the current hero's figure and its skill icons after a switch.
	/// </summary>
	public static void ChangeHero() {
		int _hero = PxTapGameControl.instance.m_Character;
		for (int i = 0; i < instance.m_Hero.Length; i++) {
			instance.m_Hero[i].SetActive(i == _hero);
		}
		foreach (HeroSkill _skill in PxTapGameControl.instance.m_Clontrol.m_HeroSkill) {
			_skill.SetSkillIcon(_hero);
		}
	}
}
