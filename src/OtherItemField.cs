/*
 * Shows the player's gem count and, while the panel is open, polls four timed effects held on
 * PxTapGameControl against server time, showing a bar and a countdown for each one still running.
 * OpenUI fills the gem label, activates the panel and then starts the polling coroutine, in that
 * order. The coroutine redraws every half second and ends once all four bars are hidden. CloseUI
 * hides the panel and every bar, and deactivating the object also stops the coroutine.
 */
using UnityEngine;
using System.Collections;

public class OtherItemField : MonoBehaviour {
	public UILabel m_GemValue;
	public CashItem[] m_CashItem;

	/// <summary>
	/// Parallel arrays that the coroutine reads at fixed indices 0 to 3, one per timed effect, so
	/// each needs at least four entries.
	/// </summary>
	public GameObject[] m_ProgressBar;
	public UISprite[] m_Progress;
	public UILabel[] m_ProgressTxt;

	public void OpenUI () {
		// "N0" formats with group separators and no decimals, for example 12345 becomes "12,345"
		// (the separator depends on culture).
		m_GemValue.text = PXSave.instance.gem.ToString("N0");
		this.gameObject.SetActive(true);
		// The panel is activated before the coroutine starts, because Unity cannot start a
		// coroutine on an inactive object.
		StartCoroutine(OGSkill());
	}

	public void CloseUI () {
		this.gameObject.SetActive(false);
		// Bars are reset to hidden, so a reopened panel shows only the effects that the coroutine
		// finds still running.
		for(int i=0;i<m_ProgressBar.Length;i++)
			m_ProgressBar[i].SetActive(false);
	}
	
	IEnumerator OGSkill () {
		while (true)
		{
			if (ElbeTix.GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillTouchOverTime)
			{
				m_ProgressBar[0].SetActive(true);
				System.DateTime _cdtime = PxTapGameControl.instance.m_CashSkillTouchOverTime;
				System.TimeSpan _all = _cdtime.Subtract(ElbeTix.GameServer.ServerTime);
				// Hours is the hour component (0 to 23), so whole days do not appear in the
				// countdown text.
				int _hh = _all.Hours;
				int _mm = _all.Minutes;
				int _ss = _all.Seconds;
				m_ProgressTxt[0].text = TextLocalization.Language.text("waitAction")+ _hh.ToString("00")+":"+_mm.ToString("00")+":"+_ss.ToString("00");
				// Fill is the remaining time as a fraction of 120000 ms: with 60 s left, 60000 /
				// 120000 gives 0.5.
				m_Progress[0].fillAmount = (float)(_all.TotalMilliseconds/120000);
				if (_all.TotalMilliseconds <= 0)
				{
					m_Progress[0].fillAmount = 1f;
					GoUtil.SetActive(m_ProgressBar, false);
				}
			}
			else
			{
				m_ProgressBar[0].SetActive(false);
			}
			
			if (ElbeTix.GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillPetNotDeathOverTime)
			{
				m_ProgressBar[1].SetActive(true);
				System.DateTime _cdtime = PxTapGameControl.instance.m_CashSkillPetNotDeathOverTime;
				System.TimeSpan _all = _cdtime.Subtract(ElbeTix.GameServer.ServerTime);
				int _hh = _all.Hours;
				int _mm = _all.Minutes;
				int _ss = _all.Seconds;
				m_ProgressTxt[1].text = TextLocalization.Language.text("waitAction")+ _hh.ToString("00")+":"+_mm.ToString("00")+":"+_ss.ToString("00");
				// Fill is the remaining time as a fraction of one day (86400000 ms): with 12 h
				// left the fill is 0.5.
				m_Progress[1].fillAmount = (float)(_all.TotalMilliseconds/86400000);
				if (_all.TotalMilliseconds <= 0)
				{
					m_Progress[1].fillAmount = 1f;
					GoUtil.SetActive(m_ProgressBar, false);
				}
			}
			else
			{
				m_ProgressBar[1].SetActive(false);
			}

			if (ElbeTix.GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillBakemonoTonTonOverTime)
			{
				m_ProgressBar[2].SetActive(true);
				System.DateTime _cdtime = PxTapGameControl.instance.m_CashSkillBakemonoTonTonOverTime;
				System.TimeSpan _all = _cdtime.Subtract(ElbeTix.GameServer.ServerTime);
				int _hh = _all.Hours;
				int _mm = _all.Minutes;
				int _ss = _all.Seconds;
				m_ProgressTxt[2].text = TextLocalization.Language.text("waitAction")+ _hh.ToString("00")+":"+_mm.ToString("00")+":"+_ss.ToString("00");
				m_Progress[2].fillAmount = (float)(_all.TotalMilliseconds/86400000);
				if (_all.TotalMilliseconds <= 0)
				{
					m_Progress[2].fillAmount = 1f;
					GoUtil.SetActive(m_ProgressBar, false);
				}
			}
			else
			{
				m_ProgressBar[2].SetActive(false);
			}
			
			if (ElbeTix.GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillAutoClearanceTime)
			{
				m_ProgressBar[3].SetActive(true);
				System.DateTime _cdtime = PxTapGameControl.instance.m_CashSkillAutoClearanceTime;
				System.TimeSpan _all = _cdtime.Subtract(ElbeTix.GameServer.ServerTime);
				int _hh = _all.Hours;
				int _mm = _all.Minutes;
				int _ss = _all.Seconds;
				m_ProgressTxt[3].text = TextLocalization.Language.text("waitAction")+ _hh.ToString("00")+":"+_mm.ToString("00")+":"+_ss.ToString("00");
				m_Progress[3].fillAmount = (float)(_all.TotalMilliseconds/86400000);
				if (_all.TotalMilliseconds <= 0)
				{
					m_Progress[3].fillAmount = 1f;
					GoUtil.SetActive(m_ProgressBar, false);
				}
			}
			else
			{
				m_ProgressBar[3].SetActive(false);
			}
			// Polling stops once no effect is running, and only a later OpenUI starts it again.
			if (!m_ProgressBar[0].activeSelf &&
			    !m_ProgressBar[1].activeSelf &&
			    !m_ProgressBar[2].activeSelf && 
			    !m_ProgressBar[3].activeSelf) break;

			// Redraws twice a second, which keeps the seconds in the countdown current.
			yield return new WaitForSeconds(0.5f);
		}
	}
}
