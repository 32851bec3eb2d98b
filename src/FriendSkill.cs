/*
 * Shows and runs the friend skill, slot 0 of OtherSkillForm, whose level comes from the player's
 * friend xp. Its state goes from 1 to 2 (active, through OnSkill and SkillStart), to 3 (cooldown,
 * counted by SkillCDtime) and back to 1; state 0 hides the icon in SkillOrBuffStop. The level sets
 * a multiplier of 1 + 0.05 per level in m_Utility[0], an active time of 15 + 15 per level seconds,
 * and a cooldown end 3150 − 150 per level seconds after activation, stored as a string in
 * m_UsageTime[0].
 */
using ElbeTix;
using System;
using System.Collections;
using UnityEngine;

public class FriendSkill : MonoBehaviour
{
	public UISprite m_Icon;

	public UILabel m_TimeTxt;

	public UISprite m_CDMask;

	public UISprite m_StartMask;

	private int m_Lv;

	public UILabel m_SkillName;

	public UILabel m_SkillUit;

	public UISprite m_SkillIcon;

	public UILabel m_SkillLv;

	public GameObject m_Exp;

	public UISprite m_ExpBar;

	public UILabel m_ExpValue;

	public HeroSkillInOf m_SkillInof;

	private void Start()
	{
		UIEventListener.Get(m_Icon.gameObject).onClick = new UIEventListener.VoidDelegate(OnSkill);
		UIEventListener.Get(m_SkillIcon.gameObject).onClick = new UIEventListener.VoidDelegate(OnSkillInOf);
	}

	public void SetSkill()
	{
		// With no friends, the panel shows level 0 with a hint text, hides the controls and leaves
		// the skill state unchanged.
		if (GameServer.FriendList.Length <= 0)
		{
			m_SkillLv.text = 0.ToString();
			m_SkillIcon.spriteName = OtherSkillForm.GetSkillIcon(0);
			m_SkillName.text = TextLocalization.Language.text(OtherSkillForm.GetSkillName(0));
			m_SkillUit.text = TextLocalization.Language.text("learningskill") + "," + TextLocalization.Language.text("Ftxt");
			m_Icon.SetActive(false);
			m_TimeTxt.SetActive(false);
			m_CDMask.SetActive(false);
			m_StartMask.SetActive(false);
			m_Exp.SetActive(false);
			OtherSkillForm.instance.m_Utility[0] = 1f;
			return;
		}
		m_Lv = OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Friend, GameServer.playerStats["xp"].AsInt);
		OtherSkillForm.instance.m_Utility[0] = 1f;
		m_SkillLv.text = m_Lv.ToString();
		m_SkillIcon.spriteName = OtherSkillForm.GetSkillIcon(0);
		m_SkillName.text = TextLocalization.Language.text(OtherSkillForm.GetSkillName(0));
		m_SkillUit.text = TextLocalization.Language.text("cohtap034") + " x " + (1f + (float)m_Lv * 0.05f);
		m_Icon.SetActive(true);
		m_Exp.SetActive(true);
		// The fill is raw xp over the value OtherSkillForm.ExpBar returns for that xp, and the
		// same pair is shown as text.
		m_ExpBar.fillAmount = (float)GameServer.playerStats["xp"].AsInt / OtherSkillForm.ExpBar(OtherSkillForm.FGType.Friend, GameServer.playerStats["xp"].AsInt);
		m_ExpValue.text = "Exp " + GameServer.playerStats["xp"].AsInt + " / " + OtherSkillForm.ExpBar(OtherSkillForm.FGType.Friend, GameServer.playerStats["xp"].AsInt);
		if (OtherSkillForm.GetSkillState(0) == 1)
		{
			m_TimeTxt.SetActive(false);
			m_CDMask.SetActive(false);
			m_StartMask.SetActive(false);
		}
		else if (OtherSkillForm.GetSkillState(0) == 2)
		{
			// A stored active state is not resumed; it becomes a cooldown that runs in full from
			// now, e.g. 2550 s at level 4.
			m_TimeTxt.SetActive(true);
			m_CDMask.SetActive(true);
			m_StartMask.SetActive(false);
			double value = 3150 - 150 * m_Lv;
			OtherSkillForm.instance.m_UsageTime[0] = GameServer.ServerTime.AddSeconds(value).ToString();
			OtherSkillForm.instance.m_SkillState[0] = 3;
			StartCoroutine(SkillCDtime());
		}
		else if (OtherSkillForm.GetSkillState(0) == 3)
		{
			m_TimeTxt.SetActive(true);
			m_CDMask.SetActive(true);
			m_StartMask.SetActive(false);
			StartCoroutine(SkillCDtime());
		}
		else
		{
			// Any other state, such as 0, becomes 1 here.
			OtherSkillForm.instance.m_SkillState[0] = 1;
			m_TimeTxt.SetActive(false);
			m_CDMask.SetActive(false);
			m_StartMask.SetActive(false);
		}
	}

	public void SetLang()
	{
		m_SkillName.text = TextLocalization.Language.text(OtherSkillForm.GetSkillName(0));
		m_SkillUit.text = TextLocalization.Language.text("cohtap034") + " x " + (1f + (float)m_Lv * 0.05f);
	}

	private void OnSkill(GameObject go)
	{
		// Only a state other than 0, 2 and 3 starts the skill.
		if (OtherSkillForm.GetSkillState(0) != 0 && OtherSkillForm.GetSkillState(0) != 2 && OtherSkillForm.GetSkillState(0) != 3)
		{
			OtherSkillForm.instance.m_SkillState[0] = 2;
			m_StartMask.SetActive(true);
			m_StartMask.fillAmount = 1f;
			m_TimeTxt.SetActive(true);
			m_CDMask.SetActive(false);
			StartCoroutine(SkillStart());
		}
	}

	private void OnSkillInOf(GameObject go)
	{
		m_SkillInof.OpenUIFG(0);
	}

	private IEnumerator SkillStart()
	{
		// The cooldown end is set at activation, so it also covers the active time; at level 4 the
		// active part takes 75 of the 2550 seconds.
		double _all = 3150 - 150 * m_Lv;
		OtherSkillForm.instance.m_Utility[0] = 1f + (float)m_Lv * 0.05f;
		OtherSkillForm.instance.m_UsageTime[0] = GameServer.ServerTime.AddSeconds(_all).ToString();
		DateTime _St = GameServer.ServerTime.AddSeconds(15 + 15 * m_Lv);
		TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
		PxTapGameControl.instance.UpdateUI(null, null);
		while (_Et.TotalMilliseconds > 0.0)
		{
			_Et = _St.Subtract(GameServer.ServerTime);
			// The mask falls from 1 to 0 over the active time, and the text is mm:ss from total
			// seconds, so 75 s left shows "01:15".
			m_StartMask.fillAmount = (float)_Et.TotalMilliseconds / (float)((15 + 15 * m_Lv) * 1000);
			m_TimeTxt.text = ((int)(_Et.TotalSeconds / 60.0)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60.0)).ToString("00");
			yield return new WaitForFixedUpdate();
		}
		OtherSkillForm.instance.m_Utility[0] = 1f;
		m_StartMask.fillAmount = 0f;
		m_StartMask.SetActive(false);
		OtherSkillForm.instance.m_SkillState[0] = 3;
		m_CDMask.fillAmount = 1f;
		m_CDMask.SetActive(true);
		PxTapGameControl.instance.UpdateUI(null, null);
		StartCoroutine(SkillCDtime());
	}

	private IEnumerator SkillCDtime()
	{
		while (true)
		{
			if (OtherSkillForm.GetSkillState(0) == 3)
			{
				// The stored string is parsed back with Convert.ToDateTime, so it must be written
				// and read under the same culture format.
				DateTime _cdtime = Convert.ToDateTime(OtherSkillForm.GetSkillUsage(0));
				TimeSpan _all = _cdtime.Subtract(GameServer.ServerTime);
				// Only the Minutes and Seconds parts are shown, so spans of an hour or more wrap;
				// at level 0 the cooldown is 3150 s.
				int _mm = _all.Minutes;
				int _ss = _all.Seconds;
				m_TimeTxt.text = _mm.ToString("00") + ":" + _ss.ToString("00");
				// At the start of the cooldown the mask begins below 1, e.g. (2550 − 75) / 2550 at
				// level 4.
				m_CDMask.fillAmount = (float)(_all.TotalMilliseconds / (float)((3150 - 150 * m_Lv) * 1000));
				if (_all.TotalMilliseconds <= 0.0)
				{
					OtherSkillForm.instance.m_SkillState[0] = 1;
					m_TimeTxt.SetActive(false);
					m_CDMask.SetActive(false);
					break;
				}
			}
			else
			{
				break;
			}
			// Polls every 0.1 s of scaled time.
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void SkillOrBuffStop(bool i_Value)
	{
		if (i_Value)
		{
			base.gameObject.SetActive(true);
			if (OtherSkillForm.GetSkillState(0) == 0)
			{
				m_Icon.SetActive(false);
				m_TimeTxt.SetActive(false);
				m_CDMask.SetActive(false);
				m_StartMask.SetActive(false);
			}
			else if (OtherSkillForm.GetSkillState(0) == 1)
			{
				m_Icon.SetActive(true);
				m_TimeTxt.SetActive(false);
				m_CDMask.SetActive(false);
				m_StartMask.SetActive(false);
			}
			else if (OtherSkillForm.GetSkillState(0) == 2)
			{
				m_Icon.SetActive(true);
				m_TimeTxt.SetActive(true);
				m_CDMask.SetActive(true);
				m_StartMask.SetActive(false);
				// Turning the object off stops its coroutines, so an active phase cut off by
				// SkillOrBuffStop(false) resumes here as a cooldown with the stored end time, and
				// the countdown starts again.
				OtherSkillForm.instance.m_SkillState[0] = 3;
				StartCoroutine(SkillCDtime());
			}
			else if (OtherSkillForm.GetSkillState(0) == 3)
			{
				m_Icon.SetActive(true);
				m_TimeTxt.SetActive(true);
				m_CDMask.SetActive(true);
				m_StartMask.SetActive(false);
				StartCoroutine(SkillCDtime());
			}
		}
		else
		{
			// The multiplier is reset before hiding because the coroutine that would reset it
			// stops with the object.
			OtherSkillForm.instance.m_Utility[0] = 1f;
			base.gameObject.SetActive(false);
		}
	}
}
