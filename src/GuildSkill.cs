/*
 * Drives the guild skill button through slot 1 of the shared OtherSkillForm arrays for state,
 * usage end time and multiplier. A member-list query refreshes membership, and its callback then
 * takes the level from guild experience and restores the button for the stored state. A click
 * moves the skill from ready to active. One coroutine counts the active time down and hands over
 * to a second that counts the cooldown. Here state 1 means ready, 2 active and 3 cooling down, and
 * 0 blocks clicks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ElbeTix;
public class GuildSkill : MonoBehaviour
{
	public UISprite m_Icon;
	public UILabel m_TimeTxt;
	public UISprite m_CDMask;
	public UISprite m_StartMask;
	/// <summary>
	/// Every duration, cooldown and multiplier below is derived from this level.
	/// </summary>
	private int m_Lv;
	public UILabel m_SkillName;
	public UILabel m_SkillUit;
	public UISprite m_SkillIcon;
	public UILabel m_SkillLv;
	public GameObject m_Exp;
	public UISprite m_ExpBar;
	public UILabel m_ExpValue;
	public HeroSkillInOf m_SkillInof;

	// Use this for initialization
	void Start()
	{

		UIEventListener.Get(m_Icon.gameObject).onClick = OnSkill;
		UIEventListener.Get(m_SkillIcon.gameObject).onClick = OnSkillInOf;
	}
	public void SetSkill()
	{
		// OnSetGuild ignores its error and message arguments and reads player and guild data
		// directly.
		GameServer.guildQuery(GuildAction.memberList, GameServer.playerInfo.guildID, OnSetGuild);
	}
	private void OnSetGuild(string error, string message)
	{
		// Only members with a role from 1 to 98 get the skill; everyone else falls through to the
		// disabled display.
		if (GameServer.playerInfo.guildID > 0)
		{
			if (GameServer.playerInfo.guildRole > 0)
			{
				if (GameServer.playerInfo.guildRole < 99)
				{
					m_Lv = OtherSkillForm.ExpToLv(OtherSkillForm.FGType.Guild, GameServer.GuildDetails.xp);
					OtherSkillForm.instance.m_Utility[1] = 1f;
					m_SkillLv.text = m_Lv.ToString();
					m_SkillIcon.spriteName = OtherSkillForm.GetSkillIcon(1);
					m_SkillName.text = TextLocalization.Language.text(OtherSkillForm.GetSkillName(1));
					// Multiplier 1 + level * 0.1, so level 3 shows x 1.3.
					m_SkillUit.text = TextLocalization.Language.text("cohtap032") + " x " + (1f + m_Lv * 0.1f);
					m_Icon.SetActive(true);
					m_Exp.SetActive(true);
					m_ExpBar.fillAmount = GameServer.GuildDetails.xp / OtherSkillForm.ExpBar(OtherSkillForm.FGType.Guild, GameServer.GuildDetails.xp);
					m_ExpValue.text = "Exp " + GameServer.GuildDetails.xp + " / " + OtherSkillForm.ExpBar(OtherSkillForm.FGType.Guild, GameServer.GuildDetails.xp);
					if (OtherSkillForm.GetSkillState(1) == 1)
					{
						m_TimeTxt.SetActive(false);
						m_CDMask.SetActive(false);
						m_StartMask.SetActive(false);
					}
					else if (OtherSkillForm.GetSkillState(1) == 2)
					{
						m_TimeTxt.SetActive(true);
						m_CDMask.SetActive(true);
						m_StartMask.SetActive(false);
						// A skill found active during a refresh goes straight into cooldown, with
						// the end restarted from now: at level 3, 3150 - 150 * 3 = 2700 seconds.
						double _usagetime = 3150 - 150 * (m_Lv);
						OtherSkillForm.instance.m_UsageTime[1] = GameServer.ServerTime.AddSeconds(_usagetime).ToString();
						OtherSkillForm.instance.m_SkillState[1] = 3;
						StartCoroutine(SkillCDtime());
					}
					else if (OtherSkillForm.GetSkillState(1) == 3)
					{
						m_TimeTxt.SetActive(true);
						m_CDMask.SetActive(true);
						m_StartMask.SetActive(false);
						StartCoroutine(SkillCDtime());
					}
					else
					{
						// Any other state, such as 0, is treated as ready.
						OtherSkillForm.instance.m_SkillState[1] = 1;
						m_TimeTxt.SetActive(false);
						m_CDMask.SetActive(false);
						m_StartMask.SetActive(false);
					}
					return;
				}
			}
		}
		// Non-members see level 0 with the button, timers and experience bar hidden and the
		// multiplier back at 1.
		m_SkillLv.text = 0.ToString();
		m_SkillIcon.spriteName = OtherSkillForm.GetSkillIcon(1);
		m_SkillName.text = TextLocalization.Language.text(OtherSkillForm.GetSkillName(1));
		m_SkillUit.text = TextLocalization.Language.text("learningskill") + "," + TextLocalization.Language.text("Gtxt");
		m_Icon.SetActive(false);
		m_TimeTxt.SetActive(false);
		m_CDMask.SetActive(false);
		m_StartMask.SetActive(false);
		m_Exp.SetActive(false);
		OtherSkillForm.instance.m_Utility[1] = 1f;
	}

	public void SetLang()
	{
		m_SkillName.text = TextLocalization.Language.text(OtherSkillForm.GetSkillName(1));
		m_SkillUit.text = TextLocalization.Language.text("cohtap032") + " x " + (1f + m_Lv * 0.1f);

	}
	void OnSkill(GameObject go)
	{
		// Clicks do nothing unless the skill is ready.
		if (OtherSkillForm.GetSkillState(1) == 0 || OtherSkillForm.GetSkillState(1) == 2 || OtherSkillForm.GetSkillState(1) == 3)
		{
			return;
		}
		OtherSkillForm.instance.m_SkillState[1] = 2;
		m_StartMask.SetActive(true);
		m_StartMask.fillAmount = 1;
		m_TimeTxt.SetActive(true);
		m_CDMask.SetActive(false);
		StartCoroutine(SkillStart());
	}
	void OnSkillInOf(GameObject go)
	{
		m_SkillInof.OpenUIFG(1);
	}

	/// <summary>
	/// The cooldown end is stamped at activation, so the active period counts toward it. At level 3
	/// the skill is active 15 + 15 * 3 = 60 seconds, leaving 2700 - 60 = 2640 seconds of visible
	/// cooldown.
	/// </summary>
	IEnumerator SkillStart()
	{
		double _all = 3150 - 150 * (m_Lv);
		// The raised multiplier lasts only for the active period; UpdateUI runs after setting and
		// after resetting it so dependent values follow.
		OtherSkillForm.instance.m_Utility[1] = 1f + m_Lv * 0.1f;
		OtherSkillForm.instance.m_UsageTime[1] = GameServer.ServerTime.AddSeconds(_all).ToString();
		DateTime _St = GameServer.ServerTime.AddSeconds((15 + 15 * m_Lv));
		TimeSpan _Et = _St.Subtract(GameServer.ServerTime);
		PxTapGameControl.instance.UpdateUI(null, null);
		while (_Et.TotalMilliseconds > 0)
		{
			_Et = _St.Subtract(GameServer.ServerTime);
			m_StartMask.fillAmount = (float)_Et.TotalMilliseconds / ((15 + 15 * m_Lv) * 1000);
			m_TimeTxt.text = ((int)(_Et.TotalSeconds / 60)).ToString("00") + ":" + ((int)(_Et.TotalSeconds % 60)).ToString();
			yield return new WaitForFixedUpdate();
		}
		OtherSkillForm.instance.m_Utility[1] = 1f;
		m_StartMask.fillAmount = 0;
		m_StartMask.SetActive(false);
		OtherSkillForm.instance.m_SkillState[1] = 3;
		m_CDMask.fillAmount = 1;
		m_CDMask.SetActive(true);
		PxTapGameControl.instance.UpdateUI(null, null);
		StartCoroutine(SkillCDtime());
	}
	/// <summary>
	/// Polls every 0.1 seconds while the state stays 3 and exits as soon as anything else changes
	/// it.
	/// </summary>
	IEnumerator SkillCDtime()
	{
		while (true)
		{
			if (OtherSkillForm.GetSkillState(1) == 3)
			{
				// The end time was stored as DateTime.ToString text and is parsed back here.
				DateTime _cdtime = Convert.ToDateTime(OtherSkillForm.GetSkillUsage(1));
				TimeSpan _all = _cdtime.Subtract(GameServer.ServerTime);
				int _mm = _all.Minutes;
				int _ss = _all.Seconds;
				m_TimeTxt.text = _mm.ToString("00") + ":" + _ss.ToString("00");
				// Remaining over full cooldown, so the mask starts below 1 once the active period
				// has used part of it.
				m_CDMask.fillAmount = (float)(_all.TotalMilliseconds / ((3150 - 150 * (m_Lv)) * 1000));
				if (_all.TotalMilliseconds <= 0)
				{
					OtherSkillForm.instance.m_SkillState[1] = 1;
					m_TimeTxt.SetActive(false);
					m_CDMask.SetActive(false);
					break;
				}
			}
			else
			{
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Deactivating the object stops its coroutines. Hiding therefore resets the multiplier that an
	/// interrupted SkillStart would leave raised. Showing again turns a leftover active state into
	/// cooldown toward the end time already stored.
	/// </summary>
	public void SkillOrBuffStop(bool i_Value)
	{
		if (i_Value)
		{
			gameObject.SetActive(true);
			if (OtherSkillForm.GetSkillState(1) == 0)
			{
				m_Icon.SetActive(false);
				m_TimeTxt.SetActive(false);
				m_CDMask.SetActive(false);
				m_StartMask.SetActive(false);
			}
			else if (OtherSkillForm.GetSkillState(1) == 1)
			{
				m_Icon.SetActive(true);
				m_TimeTxt.SetActive(false);
				m_CDMask.SetActive(false);
				m_StartMask.SetActive(false);
			}
			else if (OtherSkillForm.GetSkillState(1) == 2)
			{
				m_Icon.SetActive(true);
				m_TimeTxt.SetActive(true);
				m_CDMask.SetActive(true);
				m_StartMask.SetActive(false);
				OtherSkillForm.instance.m_SkillState[1] = 3;
				StartCoroutine(SkillCDtime());
			}
			else if (OtherSkillForm.GetSkillState(1) == 3)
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
			OtherSkillForm.instance.m_Utility[1] = 1f;
			gameObject.SetActive(false);
		}
	}
}
