using UnityEngine;
using System;
using SimpleJSON;

/// <summary>
/// The 33 pets PT001–PT033: their data from Config/PetForm and each pet's level, state (0 none,
/// 1 summoned, 2 evolved, 3 dead, 4 revived), evolution, skill count, strengthen count and reborn
/// time, with the DPS and skill bonuses worked out from them.
/// </summary>
public class PetForm : MonoBehaviour {
	public static PetForm instance;
	//true while ResetPet runs
	public static bool m_isResetPet = false;

	public int[] m_Lv = new int[33];
	public int[] m_State = new int[33];
	//1 once a higher form in the pet's chain is owned (CheckPetEX); an evolved pet uses EvoSpeed
	public int[] m_Evolution = new int[33];
	public int[] m_SkillCount = new int[33];
	public int[] m_StrengthenCount = new int[33];
	public string[] m_RebornTime = new string[33];
	//attack speed buff % from hero skill 4
	public int[] m_AsBuff = new int[33];
	//tap damage bonus %, cleared and gathered again on each UI refresh
	public double m_DDMGpasu = 0;
	//level-up step: 1, 10 or 100 levels; any other value buys as many as coins allow
	public int m_LvUpxN = 1;

	private double m_PriceGrowth;
	private double m_DpsGrowth;
	private double m_StrengthenDps;
	private double[] m_Coin;
	private double[] m_Dps;
	private float[] m_Speed;
	private float[] m_EvoSpeed;
	//next form in the evolution chain, -1 for none
	private int[] m_Next;
	//skills per pet: type, value and the level that unlocks it
	private string[][] m_SkillType;
	private float[][] m_SkillValue;
	private int[][] m_SkillLv;

	void Awake() {
		instance = this;
		LoadJSON();
	}

	void LoadJSON() {
		JSONNode form = JSONNode.Parse(((TextAsset)Resources.Load("Config/PetForm")).text);
		m_PriceGrowth = form["PriceGrowth"].AsDouble;
		m_DpsGrowth = form["DpsGrowth"].AsDouble;
		m_StrengthenDps = form["StrengthenDps"].AsDouble;

		int count = m_Lv.Length;
		m_Coin = new double[count];
		m_Dps = new double[count];
		m_Speed = new float[count];
		m_EvoSpeed = new float[count];
		m_Next = new int[count];
		m_SkillType = new string[count][];
		m_SkillValue = new float[count][];
		m_SkillLv = new int[count][];
		for (int i = 0; i < count; i++) {
			m_Coin[i] = form["Coin"][i].AsDouble;
			m_Dps[i] = form["Dps"][i].AsDouble;
			m_Speed[i] = form["Speed"][i].AsFloat;
			m_EvoSpeed[i] = form["EvoSpeed"][i].AsFloat;
			m_Next[i] = form["Next"][i].AsInt;

			JSONNode skill = form["Skill"][i];
			m_SkillType[i] = new string[skill.Count];
			m_SkillValue[i] = new float[skill.Count];
			m_SkillLv[i] = new int[skill.Count];
			for (int k = 0; k < skill.Count; k++) {
				m_SkillType[i][k] = skill[k][0];
				m_SkillValue[i][k] = skill[k][1].AsFloat;
				m_SkillLv[i][k] = skill[k][2].AsInt;
			}
		}
	}

	public static string GetName(int i_Number) {
		return "PT" + (i_Number + 1).ToString("000");
	}

	public static int GetLv(int i_Number) {
		return instance.m_Lv[i_Number];
	}

	public static int GetPetState(int i_Number) {
		return instance.m_State[i_Number];
	}

	public static int GetEvolution(int i_Number) {
		return instance.m_Evolution[i_Number];
	}

	public static int GetSkillCount(int i_Number) {
		return instance.m_SkillCount[i_Number];
	}

	public static string GetRebornTime(int i_Number) {
		return instance.m_RebornTime[i_Number];
	}

	// Summoned and not dead: these attack and give their skills.
	private static bool IsAlive(int i_Number) {
		return instance.m_State[i_Number] != 0 && instance.m_State[i_Number] != 3;
	}

	/// <summary>
	/// Coins for the level after i_Lv (i_Lv 0 is the summon): Coin × PriceGrowth^i_Lv.
	/// </summary>
	public static double GetSpendCoin(int i_Number, int i_Lv) {
		return Math.Floor(instance.m_Coin[i_Number] * Math.Pow(instance.m_PriceGrowth, i_Lv));
	}

	/// <summary>
	/// DPS at level i_Lv: Dps × lv × DpsGrowth^lv (the hero's damage curve), raised by the pet's
	/// strengthen count, the DPS ratio of relics and equipment, the pets' all-attack skills and the
	/// attack speed buff.
	/// </summary>
	public static double GetDps(int i_Number, int i_Lv) {
		double dps = instance.m_Dps[i_Number] * i_Lv * Math.Pow(instance.m_DpsGrowth, i_Lv);
		dps *= 1 + instance.m_StrengthenCount[i_Number] * instance.m_StrengthenDps / 100;
		dps *= 1 + (ArtifactForm.instance.GetAllAFDPS() + (int)EquipmentForm.GetAllDamage() + (int)SoulEquipmentForm.GetAllDamage()) / 100.0;
		dps *= 1 + GetPetSkillAllAtk() / 100.0;
		return dps * (1 + instance.m_AsBuff[i_Number] / 100.0);
	}

	// The current DPS, with the hero change buff added to every pet.
	public static double GetDps(int i_Number) {
		return GetDps(i_Number, instance.m_Lv[i_Number]) + (double)HeroForm.instance.m_ChangeBuffPetDPS;
	}

	public static double GetAllDPS() {
		double dps = 0;
		for (int i = 0; i < instance.m_Lv.Length; i++) {
			if (IsAlive(i))
				dps += GetDps(i);
		}
		return dps;
	}

	// Highest DPS of a living pet, without the hero change buff that is set from it.
	public static double GetMaxPetDPS() {
		double dps = 0;
		for (int i = 0; i < instance.m_Lv.Length; i++) {
			if (IsAlive(i))
				dps = Math.Max(dps, GetDps(i, instance.m_Lv[i]));
		}
		return dps;
	}

	// Seconds between attacks, shortened by the attack speed buff.
	public static float GetAttackSpeed(int i_Number) {
		return instance.m_Speed[i_Number] / (1 + instance.m_AsBuff[i_Number] / 100f);
	}

	public static float GetEvoAttackSpeed(int i_Number) {
		return instance.m_EvoSpeed[i_Number] / (1 + instance.m_AsBuff[i_Number] / 100f);
	}

	public static int GetAllLv() {
		int lv = 0;
		for (int i = 0; i < instance.m_Lv.Length; i++) {
			lv += instance.m_Lv[i];
		}
		return lv;
	}

	// Latest reborn time of the dead pets; DateTime.MinValue when none is dead.
	public static DateTime GetPetMaxRebornTime() {
		DateTime time = new DateTime();
		for (int i = 0; i < instance.m_Lv.Length; i++) {
			if (instance.m_State[i] == 3 && Convert.ToDateTime(instance.m_RebornTime[i]) > time)
				time = Convert.ToDateTime(instance.m_RebornTime[i]);
		}
		return time;
	}

	// Sum of the skills of type i_Type that living pets have reached the level of.
	private static float GetPetSkill(string i_Type) {
		float value = 0;
		for (int i = 0; i < instance.m_Lv.Length; i++) {
			if (!IsAlive(i))
				continue;
			for (int k = 0; k < instance.m_SkillType[i].Length; k++) {
				if (instance.m_SkillType[i][k] == i_Type && instance.m_SkillLv[i][k] <= instance.m_Lv[i])
					value += instance.m_SkillValue[i][k];
			}
		}
		return value;
	}

	//%
	public static float GetPetSkillAllAtk() {
		return GetPetSkill("AllAtk");
	}

	//%
	public static float GetPetSkillBossDamage() {
		return GetPetSkill("BossDamage");
	}

	//%
	public static float GetPetSkillCoin() {
		return GetPetSkill("Coin");
	}

	//fraction, 0.01 = 1%
	public static float GetPetSkillCrit() {
		return GetPetSkill("Crit");
	}

	//%
	public static float GetPetSkillCritDamage() {
		return GetPetSkill("CritDamage");
	}

	//% of the pets' DPS added to tap damage
	public static float GetPetSkillDMGPasu() {
		return GetPetSkill("DMGPasu");
	}

	//%
	public static float GetPetSkillMoneyCoin() {
		return GetPetSkill("MoneyCoin");
	}

	/// <summary>
	/// Marks each pet evolved once a higher form in its chain is owned, as PetAbility's expiry
	/// check does: PT001 evolves into PT007, then PT019.
	/// </summary>
	public static void CheckPetEX() {
		for (int i = 0; i < instance.m_Lv.Length; i++) {
			instance.m_Evolution[i] = 0;
			for (int n = instance.m_Next[i]; n >= 0; n = instance.m_Next[n]) {
				if (instance.m_State[n] > 0)
					instance.m_Evolution[i] = 1;
			}
		}
	}

	/// <summary>
	/// Reincarnation: every pet back to unsummoned. Strengthen counts are server items and stay.
	/// </summary>
	public static void ResetPet() {
		m_isResetPet = true;
		for (int i = 0; i < instance.m_Lv.Length; i++) {
			instance.m_Lv[i] = 0;
			instance.m_State[i] = 0;
			instance.m_Evolution[i] = 0;
			instance.m_SkillCount[i] = 0;
			instance.m_RebornTime[i] = string.Empty;
		}
		m_isResetPet = false;
	}
}
