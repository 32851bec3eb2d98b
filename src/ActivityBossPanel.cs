using SimpleJSON;

/// <summary>
/// 討伐魔王: the activity boss tab, the week boss tab's twin over the "AB…" bosses and HP items.
/// </summary>
public class ActivityBossPanel : WeekBossPanel {

	protected override string Kind {
		get { return "AB"; }
	}

	public BossDate[] m_ABBossDate {
		get { return m_WBBossDate; }
	}

	public JSONNode m_ABInfoJSON {
		get { return m_WBInfoJSON; }
	}

	public double GetActivityBossHP(string i_BossName) {
		return GetWeekBossHP(i_BossName);
	}
}
