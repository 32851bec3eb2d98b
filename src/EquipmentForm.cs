using UnityEngine;
using System.Collections;
using SimpleJSON;
using ElbeTix;

/// <summary>
/// Equipment catalogue (Config/EquipmentForm), the equipment owned per category, the bonus points
/// spent on artifacts, skills and equipment, and the stat totals of the owned equipment.
/// </summary>
public class EquipmentForm : MonoBehaviour {
	public static EquipmentForm instance;

	//裝備資料: code, name ("WP"+code), base bonus %, rarity (0 default, 1 normal, 2 rare, 3 legend)
	public string[,] m_EMData;

	//持有裝備, one table per category (first code digit 1..8): code, name, bonus %, rarity, count
	public string[,] m_1xxShiRei;
	public string[,] m_2xxShiRei;
	public string[,] m_3xxShiRei;
	public string[,] m_4xxShiRei;
	public string[,] m_5xxShiRei;
	public string[,] m_6xxShiRei;
	public string[,] m_7xxShiRei;
	public string[,] m_8xxShiRei;
	private string[][,] m_ShiRei;
	public int[] m_EquipmentQuantity = new int[8];
	public ArrayList m_NewEMItem = new ArrayList();

	//點數: indexed by owned slot (AF), skill number, and flat equipment index (m_EMStart + row)
	public int[] m_AFPoints = new int[30];
	public int[] m_SkillPoints = new int[6];
	public int[] m_EMPoints;
	public int m_AllAFPoints;
	public int m_AllSkillPoints;
	public GameSecurity.safeInt[] m_NewValue;
	//free reset time per type: 0 artifact, 1 skill, 2 equipment
	public string[] m_ResetTime = new string[3];

	//start of each category in m_EMPoints: 0, 26, 34, 43, 50, 54, 63, 66 (EquipmentLevelUP.m_EMStart)
	private int[] m_EMStart = new int[8];
	//total raised by each category: 0 all damage, 1 crit damage, 2 coin, 3 money coin, 4 crit, 5 touch damage
	private static readonly int[] m_EMAbyType = { 0, 1, 2, 3, 4, 5, 0, 1 };
	private float[] m_EMAby = new float[6];
	private string[] m_Default;
	private int m_MapSlot;
	//total equipment levels per point, in m_ResetTime order
	private int[] m_PointLv = new int[3];

	void Awake() {
		instance = this;
		LoadJSON();
	}

	void LoadJSON() {
		JSONNode form = JSONNode.Parse(((TextAsset)Resources.Load("Config/EquipmentForm")).text);
		JSONNode data = form["EMData"];
		m_EMData = new string[data.Count, 4];
		int[] rows = new int[8];
		for (int i = 0; i < data.Count; i++) {
			for (int j = 0; j < 4; j++) {
				m_EMData[i, j] = data[i][j];
			}
			rows[GetCategory(i)]++;
		}
		// Each category gets a row per catalogue entry, and its slice of m_EMPoints follows the
		// previous ones.
		m_ShiRei = new string[8][,];
		int start = 0;
		for (int c = 0; c < 8; c++) {
			m_ShiRei[c] = new string[rows[c], 5];
			m_EMStart[c] = start;
			start += rows[c];
		}
		m_EMPoints = new int[start];
		m_1xxShiRei = m_ShiRei[0];
		m_2xxShiRei = m_ShiRei[1];
		m_3xxShiRei = m_ShiRei[2];
		m_4xxShiRei = m_ShiRei[3];
		m_5xxShiRei = m_ShiRei[4];
		m_6xxShiRei = m_ShiRei[5];
		m_7xxShiRei = m_ShiRei[6];
		m_8xxShiRei = m_ShiRei[7];

		m_Default = new string[form["Default"].Count];
		for (int i = 0; i < m_Default.Length; i++) {
			m_Default[i] = form["Default"][i];
		}
		m_MapSlot = form["MapSlot"].AsInt;
		for (int i = 0; i < 3; i++) {
			m_PointLv[i] = form["PointLv"][i].AsInt;
		}
	}

	// Category 0..7 of a catalogue row, from the first digit of its code.
	private static int GetCategory(int i_Number) {
		return instance.m_EMData[i_Number, 0][0] - '1';
	}

	public static string GetEMData(int i_Number, int i_Content) {
		return instance.m_EMData[i_Number, i_Content];
	}

	public static string GetEMHave(int i_Type, int i_Number, int i_Content) {
		return instance.m_ShiRei[i_Type][i_Number, i_Content];
	}

	public static int GetEMQuantity(int i_Type) {
		return instance.m_EquipmentQuantity[i_Type];
	}

	/// <summary>
	/// Rebuilds the map slots and the owned tables from the server's item list ("WP"+code keys
	/// holding counts), the default tree and fence rows first, then recomputes the totals.
	/// </summary>
	public static void CheckInitEM() {
		// Bought slots plus the base ones; placed items past the cap are dropped from the end.
		HeroForm.m_EMMaxCount = GameServer.ItemList["EmItemAmount"].AsInt + instance.m_MapSlot;
		if (HeroForm.m_EMCount > HeroForm.m_EMMaxCount) {
			int extra = HeroForm.m_EMCount - HeroForm.m_EMMaxCount;
			HeroForm.m_EMAxx.RemoveRange(HeroForm.m_EMMaxCount, extra);
			HeroForm.m_EMAxX.RemoveRange(HeroForm.m_EMMaxCount, extra);
			HeroForm.m_EMAxY.RemoveRange(HeroForm.m_EMMaxCount, extra);
			HeroForm.m_EMCount = HeroForm.m_EMMaxCount;
		}
		HeroForm.m_EMObj = new EquipmentMapEdit[HeroForm.m_EMMaxCount];

		for (int c = 0; c < 8; c++) {
			System.Array.Clear(instance.m_ShiRei[c], 0, instance.m_ShiRei[c].Length);
			instance.m_EquipmentQuantity[c] = 0;
		}
		for (int i = 0; i < instance.m_Default.Length; i++) {
			AddHave(instance.m_Default[i], 0);
		}
		for (int i = 0; i < GameServer.ItemList.Count; i++) {
			AddHave(GameServer.ItemList.getKeyAt(i), GameServer.ItemList[i].AsInt);
		}
		SetEMAby();
	}

	// Appends a catalogue item to its category's table; names not in the catalogue are ignored.
	private static void AddHave(string i_Name, int i_Count) {
		for (int i = 0; i < instance.m_EMData.GetLength(0); i++) {
			if (instance.m_EMData[i, 1] == i_Name) {
				int type = GetCategory(i);
				string[,] have = instance.m_ShiRei[type];
				int row = instance.m_EquipmentQuantity[type];
				for (int j = 0; j < 4; j++) {
					have[row, j] = instance.m_EMData[i, j];
				}
				have[row, 4] = i_Count.ToString();
				instance.m_EquipmentQuantity[type]++;
				return;
			}
		}
	}

	/// <summary>
	/// Each owned item adds base % × (count + its points) × the hero's equipment multiplier, the
	/// value EquipmentItem.SetAby shows, to the total of its category.
	/// </summary>
	public static void SetEMAby() {
		int buff = Mathf.Max(1, (int)HeroForm.instance.m_ChangeBuffEMAby);
		System.Array.Clear(instance.m_EMAby, 0, 6);
		for (int c = 0; c < 8; c++) {
			for (int j = 0; j < GetEMQuantity(c); j++) {
				instance.m_EMAby[m_EMAbyType[c]] += int.Parse(GetEMHave(c, j, 2)) * buff
					* (int.Parse(GetEMHave(c, j, 4)) + instance.m_EMPoints[instance.m_EMStart[c] + j]);
			}
		}
	}

	public static float GetAllDamage() {
		return instance.m_EMAby[0];
	}

	public static float GetCrityDamage() {
		return instance.m_EMAby[1];
	}

	public static float GetAddCoin() {
		return instance.m_EMAby[2];
	}

	public static float GetMoneyCoin() {
		return instance.m_EMAby[3];
	}

	public static float GetCrity() {
		return instance.m_EMAby[4];
	}

	public static float GetTouchDamage() {
		return instance.m_EMAby[5];
	}

	/// <summary>
	/// Total equipment level: the counts of all owned items, bonus points not included.
	/// </summary>
	public static int GetAllLv() {
		int lv = 0;
		for (int c = 0; c < 8; c++) {
			for (int j = 0; j < GetEMQuantity(c); j++) {
				lv += int.Parse(GetEMHave(c, j, 4));
			}
		}
		return lv;
	}

	// Every m_PointLv[i_Type] total equipment levels give one point of that type.
	private static int GetRemainPoints(int i_Type, int[] i_Points) {
		int remain = GetAllLv() / instance.m_PointLv[i_Type];
		for (int i = 0; i < i_Points.Length; i++) {
			remain -= i_Points[i];
		}
		return remain;
	}

	public static int GetRemainAFPoints() {
		return GetRemainPoints(0, instance.m_AFPoints);
	}

	public static int GetRemainSkillPoints() {
		return GetRemainPoints(1, instance.m_SkillPoints);
	}

	public static int GetRemainEMPoints() {
		return GetRemainPoints(2, instance.m_EMPoints);
	}
}
