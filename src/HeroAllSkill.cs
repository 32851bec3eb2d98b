/*
 * Fills a read-only summary panel with the hero's name, level, damage and six hero skills, plus
 * the friend and guild skills. Each hero skill row multiplies the base duration and cooldown from
 * HeroSkillForm by artifact factors. Its description is built from level, per-level effect and
 * hero addition, with a bonus figure when equipment or a buff adds skill levels. The friend and
 * guild rows recompute the level formulas that GuildSkill uses, from slots 0 and 1 of
 * OtherSkillForm. Nothing is kept between calls: OpenUI rebuilds every label and then shows the
 * panel.
 */
using UnityEngine;
using ElbeTix;

public class HeroAllSkill : MonoBehaviour
{
	public UILabel m_HeroName;
	public UILabel m_HeroLv;
	public UILabel m_HeroDMG;
	/// <summary>
	/// These per-skill arrays are indexed 0 to 5 by OpenUI and need at least six entries each.
	/// </summary>
	public UISprite[] m_SkillIcon;
	public UILabel[] m_SkillName;
	public UILabel[] m_SkillText;
	public UILabel[] m_SkillUD;
	public UILabel[] m_SkillCD;
	/// <summary>
	/// FS fields show the friend skill in slot 0, GS fields the guild skill in slot 1.
	/// </summary>
	public UISprite m_FSIcon;
	public UILabel m_FSName;
	public UILabel m_FSText;
	public UILabel m_FSUD;
	public UILabel m_FSCD;
	public UISprite m_GSIcon;
	public UILabel m_GSName;
	public UILabel m_GSText;
	public UILabel m_GSUD;
	public UILabel m_GSCD;

	public void OpenUI()
	{

		m_HeroName.text = PXSave.instance.playerName;
		m_HeroLv.text = HeroForm.instance.m_CharacterLV.ToString();
		m_HeroDMG.text = ACValue.instance.SetString(HeroForm.instance.GetDMG());
		for (int i = 0; i < 6; i++)
		{
			m_SkillIcon[i].spriteName = HeroSkillForm.GetSkillIconName(PxTapGameControl.instance.m_Character, i);
			m_SkillName[i].text = HeroSkillForm.GetSkillName(PxTapGameControl.instance.m_Character, i);
			// Shown duration is the base times UDTime; a base of 30 with an artifact bonus of 20
			// gives 30 * 1.2 = 36. The float is printed as is, without rounding.
			m_SkillUD[i].text = "" + HeroSkillForm.GetDurationTime(i) * UDTime(i);
			// Shown cooldown is the base times CDTime; a base of 600 with a reduction of 25 gives
			// 600 * 0.75 = 450.
			m_SkillCD[i].text = "" + HeroSkillForm.GetCoolDown(i) * CDTime(i);
			m_SkillText[i].text = SkillMessage(i);
		}
		int _lv = 0;
		// A slot state of 0 or below is shown as level 1, previewing the first level instead of
		// level 0.
		if (OtherSkillForm.GetSkillState(0) > 0)
		{
			_lv = OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Friend, GameServer.playerStats["xp"].AsInt);
		}
		else
		{
			_lv = 1;
		}
		m_FSIcon.spriteName = OtherSkillForm.GetSkillIcon(0);
		m_FSName.text = TextLocalization.Language.text(OtherSkillForm.GetSkillName(0));
		// Friend multiplier grows by 0.05 per level, half the guild rate, so level 4 gives x 1.2.
		m_FSText.text = TextLocalization.Language.text("cohtap034") + " x " + (1f + _lv * 0.05f);
		// Duration 15 + 15 * level and cooldown 3150 - 150 * level seconds, the same formulas the
		// guild skill coroutines use; level 1 gives 30 and 3000.
		m_FSUD.text = (15 + 15 * _lv).ToString();
		m_FSCD.text = (3150 - 150 * _lv).ToString();
		// _lv is reused for the guild skill with the same level-1 fallback.
		if (OtherSkillForm.GetSkillState(1) > 0)
		{
			_lv = OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Guild, GameServer.GuildDetails.xp);
		}
		else
		{
			_lv = 1;
		}
		m_GSIcon.spriteName = OtherSkillForm.GetSkillIcon(1);
		m_GSName.text = TextLocalization.Language.text(OtherSkillForm.GetSkillName(1));
		m_GSText.text = TextLocalization.Language.text("cohtap032") + " x " + (1f + _lv * 0.1f);
		m_GSUD.text = (15 + 15 * _lv).ToString();
		m_GSCD.text = (3150 - 150 * _lv).ToString();
		// The panel is shown only after every label is filled.
		gameObject.SetActive(true);
	}
	/// <summary>
	/// Builds the text for hero skills 0 to 5; any other index returns an empty string. Each case
	/// has three forms. If the buff skill level is positive, the bonus appears in parentheses
	/// inside a blue color tag. Otherwise, if skill-specific or all-skill equipment points are
	/// positive, it appears in plain parentheses. If neither holds, only the base figure shows.
	/// </summary>
	private string SkillMessage(int i_SkillNumber)
	{
		string _str = string.Empty;
		switch (i_SkillNumber)
		{
			case 0:
				// Base is floor(effect * (level + 1) * addition), after a multiplication sign.
				if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
				{
					// Every bonus is floor((skill points + all-skill points + buff level) * effect
					// * addition); for example 2 + 1 + 0 points with effect 5 and addition 1 give
					// +15. Case 2 also scales its bonus by 100.
					_str = TextLocalization.Language.text("cohtap003") + "×" + Mathf.Floor(HeroSkillForm.GetSkillFunction(i_SkillNumber) * (HeroSkillForm.GetSkillLv(i_SkillNumber) + 1) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])";
				}
				else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
				{
					_str = TextLocalization.Language.text("cohtap003") + "×" + Mathf.Floor(HeroSkillForm.GetSkillFunction(i_SkillNumber) * (HeroSkillForm.GetSkillLv(i_SkillNumber) + 1) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")";
				}
				else
				{
					_str = TextLocalization.Language.text("cohtap003") + "×" + Mathf.Floor((HeroSkillForm.GetSkillFunction(i_SkillNumber)) * (HeroSkillForm.GetSkillLv(i_SkillNumber) + 1) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]);
				}
				break;
			case 1:
				// Base is floor((level * effect + 4) * addition), placed between two localized
				// fragments.
				if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
				{
					_str = TextLocalization.Language.text("cohtap005") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 4) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])" + TextLocalization.Language.text("cohtap006");
				}
				else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
				{
					_str = TextLocalization.Language.text("cohtap005") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 4) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")" + TextLocalization.Language.text("cohtap006");
				}
				else
				{
					_str = TextLocalization.Language.text("cohtap005") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 4) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + TextLocalization.Language.text("cohtap006");
				}
				break;
			case 2:
				// Effect is a fraction shown as a percentage: level 5, effect 0.02 and addition 1
				// give 5 * 0.02 * 100 + 14 = 24%.
				if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
				{
					_str = TextLocalization.Language.text("cohtap008") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * 100) + 14) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * 100) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])%";
				}
				else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
				{
					_str = TextLocalization.Language.text("cohtap008") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * 100) + 14) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * 100) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")%";
				}
				else
				{
					_str = TextLocalization.Language.text("cohtap008") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber) * 100) + 14) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "%";
				}
				break;
			case 3:
				// Adds a flat 100 before the addition factor; level 2 with effect 10 and addition
				// 1 gives 120.
				if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
				{
					_str = TextLocalization.Language.text("cohtap010") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 100) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])" + TextLocalization.Language.text("cohtap011");
				}
				else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
				{
					_str = TextLocalization.Language.text("cohtap010") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 100) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")" + TextLocalization.Language.text("cohtap011");
				}
				else
				{
					_str = TextLocalization.Language.text("cohtap010") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 100) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + TextLocalization.Language.text("cohtap011");
				}
				break;
			case 4:
				// Adds 40 and appends a percent sign without scaling the effect by 100, unlike
				// case 2.
				if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
				{
					_str = TextLocalization.Language.text("cohtap013") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 40) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])%";
				}
				else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
				{
					_str = TextLocalization.Language.text("cohtap013") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 40) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")%";
				}
				else
				{
					_str = TextLocalization.Language.text("cohtap013") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 40) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "%";
				}
				break;
			case 5:
				// Adds 15, with the figure placed between two localized fragments.
				if ((int)HeroForm.instance.m_ChangeBuffSkillLevel > 0)
				{
					_str = TextLocalization.Language.text("cohtap015") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 15) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "([0044FF]+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "[-])" + TextLocalization.Language.text("cohtap016");
				}
				else if ((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] > 0 || (int)EquipmentForm.instance.m_AllSkillPoints > 0)
				{
					_str = TextLocalization.Language.text("cohtap015") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 15) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + "(+" + Mathf.Floor((((int)EquipmentForm.instance.m_SkillPoints[i_SkillNumber] + (int)EquipmentForm.instance.m_AllSkillPoints + (int)HeroForm.instance.m_ChangeBuffSkillLevel) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + ")" + TextLocalization.Language.text("cohtap016");
				}
				else
				{
					_str = TextLocalization.Language.text("cohtap015") + Mathf.Floor(((HeroSkillForm.GetSkillLv(i_SkillNumber) * HeroSkillForm.GetSkillFunction(i_SkillNumber)) + 15) * HeroSkillForm.instance.m_HeroAddition[i_SkillNumber]) + TextLocalization.Language.text("cohtap016");
				}
				break;
		}
		return _str;
	}
	/// <summary>
	/// Skill 0 keeps a factor of 1; skills 1 to 5 get 1 + artifact bonus / 100. An index outside 0
	/// to 5 returns 0, which would show a duration of 0.
	/// </summary>
	private float UDTime(int i_SkillNumber)
	{
		float time = 0;
		switch (i_SkillNumber)
		{
			case 0:
				time = 1f;
				break;
			case 1:
				time = 1f + ArtifactForm.instance.m_Skill2_HT / 100f;
				break;
			case 2:
				time = 1f + ArtifactForm.instance.m_Skill3_HT / 100f;
				break;
			case 3:
				time = 1f + ArtifactForm.instance.m_Skill4_HT / 100f;
				break;
			case 4:
				time = 1f + ArtifactForm.instance.m_Skill5_HT / 100f;
				break;
			case 5:
				time = 1f + ArtifactForm.instance.m_Skill6_HT / 100f;
				break;
		}
		return time;
	}
	/// <summary>
	/// Each of the six skills gets 1 - artifact reduction / 100, so a reduction of 25 gives 0.75.
	/// An index outside 0 to 5 returns 0.
	/// </summary>
	private float CDTime(int i_SkillNumber)
	{
		float time = 0;
		switch (i_SkillNumber)
		{
			case 0:
				time = 1f - ArtifactForm.instance.m_Skill1_CD / 100f;
				break;
			case 1:
				time = 1f - ArtifactForm.instance.m_Skill2_CD / 100f;
				break;
			case 2:
				time = 1f - ArtifactForm.instance.m_Skill3_CD / 100f;
				break;
			case 3:
				time = 1f - ArtifactForm.instance.m_Skill4_CD / 100f;
				break;
			case 4:
				time = 1f - ArtifactForm.instance.m_Skill5_CD / 100f;
				break;
			case 5:
				time = 1f - ArtifactForm.instance.m_Skill6_CD / 100f;
				break;
		}
		return time;
	}
}
