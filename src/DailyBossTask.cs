using UnityEngine;
using System.Linq;
using ElbeTix;

/// <summary>
/// 弒神礦洞: the daily boss tab. One boss a day (the daily mission "DB…"), five in all, each kill
/// counted in Achieve["KillDayBoss"] and paid by the trophy of that count (the trophies "MB…",
/// trophies being named "M…" as dailies are "D…").
/// </summary>
public class DailyBossTask : MonoBehaviour {

	public static DailyMission[] Daily;
	public static ElbeTix.Trophy[] Trophy;

	/// <summary>
	/// One row per trophy.
	/// </summary>
	public TrophyBossButt[] m_Item;

	int m_CollectIdx;

	void OnEnable() {
		if (Trophy != null)
			Refresh();
	}

	public void Init() {
		Daily = GameServer.Daily.Where(x => x.TrophyName.StartsWith("DB")).ToArray();
		Trophy = GameServer.Trophy.Where(x => x.TrophyName.StartsWith("MB")).ToArray();
		Refresh();
	}

	void Refresh() {
		for (int i = 0; i < m_Item.Length; i++) {
			m_Item[i].gameObject.SetActive(i < Trophy.Length);
			if (i < Trophy.Length)
				m_Item[i].SetTrophy(i);
		}
	}

	/// <summary>
	/// The daily boss can be fought while today's is not killed and one is left.
	/// </summary>
	public bool CheckIsDailyBoss() {
		return !Daily[0].achieved && PXSave.instance.DailyBoss < Trophy.Length;
	}

	/// <summary>
	/// Collects the trophy of the last kill and pays its reward.
	/// </summary>
	public void Collect() {
		m_CollectIdx = (int)PXSave.instance.DailyBoss - 1;
		Loading.WaitShow();
		GameServer.trophyQuery(Trophy[m_CollectIdx].TrophyName, OnCollect);
	}

	void OnCollect(string error, string message) {
		Loading.Hide();
		if (error != null) {
			TextEffect.Notice(TextLocalization.Language.text("reportFail"));
			return;
		}
		Trophy[m_CollectIdx].collected = true;
		Daily[0].collected = true;
		Reward _reward = Trophy[m_CollectIdx].reward;
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Get");
		if (_reward.rewardType == 0) {
			PXSave.earnCurrency((InGameCurrency)_reward.rewardEnum, _reward.amount);
			TextEffect.Notice(TextLocalization.Language.text("earn") + " " + _reward.amount.ToString("N0") + " " + TextLocalization.Language.text(CheckinTab.currencyString[_reward.rewardEnum]));
		} else {
			TextEffect.Notice(TextLocalization.Language.text("earn") + " " + TextLocalization.Language.text(_reward.item));
		}
		Refresh();
		PXSave.save(true);
	}
}
