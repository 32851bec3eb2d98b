using UnityEngine;
using ElbeTix;
using SimpleJSON;

/// <summary>
/// 討伐領主: the week boss tab. Lists the six bosses (N, R, SR, SSR, UR, LG) with their names and
/// the HP left, from the server's boss info; each boss's HP is a server item ("WBNHP" …) that the
/// fights use up. A fight costs m_UseCP challenge points; more are bought for m_PayGem gems.
/// </summary>
public class WeekBossPanel : MonoBehaviour {

	[System.Serializable]
	public struct BossDate {
		public string BossName;
		/// <summary>
		/// Full HP.
		/// </summary>
		public double BossHP;
	}

	static readonly string[] m_Rank = { "N", "R", "SR", "SSR", "UR", "LG" };

	public GameObject m_Panel;
	/// <summary>
	/// One button per boss; a click selects it.
	/// </summary>
	public GameObject[] m_BossBtn;
	public UILabel[] m_BossName;
	public UILabel[] m_BossHP;
	public UILabel m_CPTxt;
	public GameObject m_BuyCPBtn;

	/// <summary>
	/// A tap's damage in the fight is m_DMG × m_DmgMultiple.
	/// </summary>
	public double m_DMG;
	public float m_DmgMultiple = 1;
	public float m_ChallengeBossTime;
	public int m_UseCP;
	public int m_PayGem;

	public int m_SelectBoss;
	public int m_CP;
	public int m_CPMax;
	public BossDate[] m_WBBossDate = new BossDate[0];
	public JSONNode m_WBInfoJSON;

	/// <summary>
	/// "WB" for the week bosses, "AB" for the activity bosses.
	/// </summary>
	protected virtual string Kind {
		get { return "WB"; }
	}

	void Start() {
		for (int i = 0; i < m_BossBtn.Length; i++) {
			UIEventListener.Get(m_BossBtn[i]).onClick = OnSelectBoss;
		}
		UIEventListener.Get(m_BuyCPBtn).onClick = go => TipBuyCPItem();
	}

	void OnEnable() {
		LoadInfo(null);
	}

	void OnSelectBoss(GameObject i_go) {
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		m_SelectBoss = System.Array.IndexOf(m_BossBtn, i_go);
	}

	/// <summary>
	/// Asks for the boss info: a draw of no points and no boss ("WBnull" / "ABnull", 0) changes
	/// nothing and answers with the challenge points and the boss list of that kind.
	/// </summary>
	void LoadInfo(ZallaDexProfileCallback i_Then) {
		GameServer.weeklyBossQuery(new WeeklyBossQuery(WeeklyBossAction.draw, Kind + "null", 0), (err, message) => {
			if (err == null)
				SetInfo(message);
			if (i_Then != null)
				i_Then(err, message);
		});
	}

	void SetInfo(string i_Message) {
		m_WBInfoJSON = JSONNode.Parse(i_Message)["info"];
		SetCP(m_WBInfoJSON["cpInfo"]);
		JSONNode _bosses = m_WBInfoJSON["wbInfo"];
		m_WBBossDate = new BossDate[_bosses.Count];
		for (int i = 0; i < m_WBBossDate.Length; i++) {
			m_WBBossDate[i].BossName = _bosses[i]["bossName"];
			m_WBBossDate[i].BossHP = _bosses[i]["bossHP"].AsDouble;
		}
		for (int i = 0; i < m_BossName.Length && i < m_WBBossDate.Length; i++) {
			m_BossName[i].text = TextLocalization.Language.text(m_WBBossDate[i].BossName.Replace("SP", "SOL"));
			m_BossHP[i].text = ACValue.instance.SetString(GameServer.ItemList[HPItem(i)].AsDouble) + " / " + ACValue.instance.SetString(m_WBBossDate[i].BossHP);
		}
	}

	public void SetCP(JSONNode i_CPInfo) {
		m_CP = i_CPInfo["cp"].AsInt;
		m_CPMax = i_CPInfo["cpmax"].AsInt;
		m_CPTxt.text = m_CP + " / " + m_CPMax;
	}

	/// <summary>
	/// The server item holding the HP left of boss i_Idx.
	/// </summary>
	string HPItem(int i_Idx) {
		return Kind + m_Rank[Mathf.Min(i_Idx, m_Rank.Length - 1)] + "HP";
	}

	/// <summary>
	/// HP left of the boss of that name.
	/// </summary>
	public double GetWeekBossHP(string i_BossName) {
		int _idx = System.Array.FindIndex(m_WBBossDate, x => x.BossName == i_BossName);
		return GameServer.ItemList[HPItem(_idx)].AsDouble;
	}

	/// <summary>
	/// Reloads the boss info (the server gives a killed boss its full HP again) before another
	/// challenge; the answer goes on to PxTapGameControl.OnUpdateBossHP.
	/// </summary>
	public void ResetBossHP() {
		LoadInfo(PxTapGameControl.instance.OnUpdateBossHP);
	}

	/// <summary>
	/// Offers to fill the challenge points to this panel's maximum for m_PayGem gems: the results
	/// window's offer, which sets the points here too.
	/// </summary>
	public void TipBuyCPItem() {
		PxTapGameControl.instance.m_WeekBossResultsUI.m_CPMax = m_CPMax;
		PxTapGameControl.instance.m_WeekBossResultsUI.TipBuyCPItem();
	}
}
