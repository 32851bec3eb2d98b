/*
 * Holds a two-entry table of skill names, icons, states, usage times and multipliers behind static
 * getters, plus the experience tables for the friend and guild skills. Awake stores the single
 * instance, and every getter reads through it, so none of them can run before Awake. ExpToLv maps
 * an experience count to a level from 1 to 20, and ExpBar returns the count where that level's
 * band ends. Both walk the same thresholds.
 */
using UnityEngine;
using System.Security.Cryptography;

public class OtherSkillForm : MonoBehaviour {
	public static OtherSkillForm instance;

	/// <summary>
	/// Index 0 and 1 line up with m_SkillIcon, m_SkillState, m_UsageTime and m_Utility, so the only
	/// valid indices are 0 and 1.
	/// </summary>
	string[] m_SkillName =
    {
        "cohtap017",
		"cohtap019",
    };

	string[] m_SkillIcon = 
    {
		"SCF01",
		"SCG01",
    };

	/// <summary>
	/// One state per skill, each 0 until set elsewhere.
	/// </summary>
	public int[] m_SkillState = new int[2];
	public string[] m_UsageTime = new string[2]{"0","0"};
	/// <summary>
	/// Both multipliers start at 1f.
	/// </summary>
	public float[] m_Utility = new float[2]{1f,1f};
	// Index into m_Utility: 0 is the friend skill, 1 the guild skill.
	public enum OhterSKillIndex { LevelUpTapDMG = 1 };

	void Awake () {
		// The static getters below go through this field, so calling one before this runs throws a
		// NullReferenceException.
		instance = this;
	}

	/// <summary>
	/// There is no bounds check, so any index other than 0 or 1 throws an IndexOutOfRangeException.
	/// </summary>
	public static string GetSkillName (int i_number) {
		return instance.m_SkillName[i_number];
	}

	public static string GetSkillIcon (int i_number) {
		return instance.m_SkillIcon[i_number];
	}

	public static int GetSkillState (int i_number) {
		return instance.m_SkillState[i_number];
	}

	public static float GetSkillUtility (int i_number) {
		return instance.m_Utility[i_number];
	}

	public static string GetSkillUsage (int i_number) {
		return instance.m_UsageTime[i_number];
	}

	//친구,길드 스킬 레벨
	public enum FGType { Friend ,Guild, };
	/// <summary>
	/// Each band is lower-inclusive and upper-exclusive. Friend experience 10 falls in 7 to 12 and
	/// gives level 3, while guild experience 10 falls in 5 to 12 and gives level 2. Negative
	/// experience matches no band and returns 0. The bounds must match the ones in ExpBar.
	/// </summary>
	public static int ExpToLv(FGType i_item, int i_exp) {

		int _Lv = 0;
		switch (i_item) {
		case FGType.Friend : // 친구 스킬
			if (i_exp >= 0	 && i_exp < 3){
				_Lv = 1;
			}	else if (i_exp >= 3	 && i_exp < 7){
				_Lv = 2;
			}	else if (i_exp >= 7	 && i_exp < 13){
				_Lv = 3;
			}	else if (i_exp >= 13 && i_exp < 23){
				_Lv = 4;
			}	else if (i_exp >= 23 && i_exp < 38){
				_Lv = 5;
			}	else if (i_exp >= 38 && i_exp < 60){
				_Lv = 6;
			}	else if (i_exp >= 60 && i_exp < 94){
				_Lv = 7;
			}	else if (i_exp >= 94 && i_exp < 145){
				_Lv = 8;
			}	else if (i_exp >= 145 && i_exp < 221){
				_Lv = 9;
			}	else if (i_exp >= 221 && i_exp < 336){
				_Lv = 10;
			}	else if (i_exp >= 336 && i_exp < 508){
				_Lv = 11;
			}	else if (i_exp >= 508 && i_exp < 767){
				_Lv = 12;
			}	else if (i_exp >= 767 && i_exp < 1156){
				_Lv = 13;
			}	else if (i_exp >= 1156 && i_exp < 1739){
				_Lv = 14;
			}	else if (i_exp >= 1739 && i_exp < 2614){
				_Lv = 15;
			}	else if (i_exp >= 2614 && i_exp < 3927){
				_Lv = 16;
			}	else if (i_exp >= 3927 && i_exp < 5897){
				_Lv = 17;
			}	else if (i_exp >= 5897 && i_exp < 8852){
				_Lv = 18;
			}	else if (i_exp >= 8852 && i_exp < 13285){
				_Lv = 19;
			}	else if (i_exp >= 13285){
				_Lv = 20;
			}
			break;
			
		case FGType.Guild: // 길드 스킬
			if (i_exp >= 0	 && i_exp < 5){
				_Lv = 1;
			}	else if (i_exp >= 5	 && i_exp < 13){
				_Lv = 2;
			}	else if (i_exp >= 13 && i_exp < 25){
				_Lv = 3;
			}	else if (i_exp >= 25 && i_exp < 45){
				_Lv = 4;
			}	else if (i_exp >= 45 && i_exp < 77){
				_Lv = 5;
			}	else if (i_exp >= 77 && i_exp < 129){
				_Lv = 6;
			}	else if (i_exp >= 129 && i_exp < 212){
				_Lv = 7;
			}	else if (i_exp >= 212 && i_exp < 346){
				_Lv = 8;
			}	else if (i_exp >= 346 && i_exp < 560){
				_Lv = 9;
			}	else if (i_exp >= 560 && i_exp < 903){
				_Lv = 10;
			}	else if (i_exp >= 903 && i_exp < 1452){
				_Lv = 11;
			}	else if (i_exp >= 1452 && i_exp < 2331){
				_Lv = 12;
			}	else if (i_exp >= 2331 && i_exp < 3738){
				_Lv = 13;
			}	else if (i_exp >= 3738 && i_exp < 5989){
				_Lv = 14;
			}	else if (i_exp >= 5989 && i_exp < 9591){
				_Lv = 15;
			}	else if (i_exp >= 9591 && i_exp < 15355){
				_Lv = 16;
			}	else if (i_exp >= 15355 && i_exp < 24578){
				_Lv = 17;
			}	else if (i_exp >= 24578 && i_exp < 39335){
				_Lv = 18;
			}	else if (i_exp >= 39335 && i_exp < 62946){
				_Lv = 19;
			}	else if (i_exp >= 62946){
				_Lv = 20;
			}
			break;
		}

		return _Lv;
	}

	//친구,길드 스킬 수치
	public static float ExpBar(FGType i_item, int i_exp) {
		// 500 is returned only when no band matches, which means negative experience.
		float _max = 500;
		switch (i_item) {
		case FGType.Friend : // 친구 스킬
			if (i_exp >= 0		&& i_exp < 3){
				_max = 3;
			}	else if (i_exp >= 3	 && i_exp < 7){
				_max = 7;
			}	else if (i_exp >= 7	 && i_exp < 13){
				_max = 13;
			}	else if (i_exp >= 13 && i_exp < 23){
				_max = 23;
			}	else if (i_exp >= 23 && i_exp < 38){
				_max = 38;
			}	else if (i_exp >= 38 && i_exp < 60){
				_max = 60;
			}	else if (i_exp >= 60 && i_exp < 94){
				_max = 94;
			}	else if (i_exp >= 94 && i_exp < 145){
				_max = 145;
			}	else if (i_exp >= 145 && i_exp < 221){
				_max = 221;
			}	else if (i_exp >= 221 && i_exp < 336){
				_max = 336;
			}	else if (i_exp >= 336 && i_exp < 508){
				_max = 508;
			}	else if (i_exp >= 508 && i_exp < 767){
				_max = 767;
			}	else if (i_exp >= 767 && i_exp < 1156){
				_max = 1156;
			}	else if (i_exp >= 1156 && i_exp < 1739){
				_max = 1739;
			}	else if (i_exp >= 1739 && i_exp < 2614){
				_max = 2614;
			}	else if (i_exp >= 2614 && i_exp < 3927){
				_max = 3927;
			}	else if (i_exp >= 3927 && i_exp < 5897){
				_max = 5897;
			}	else if (i_exp >= 5897 && i_exp < 8852){
				_max = 8852;
			}	else if (i_exp >= 8852 && i_exp < 13285){
				_max = 13285;
			}	else if (i_exp >= 13285){
				// At the cap the maximum equals the experience itself, so experience divided by
				// this value is 1.
				_max = i_exp;
			}
			break;
			
		case FGType.Guild: // 길드 스킬
			if (i_exp >= 0	 && i_exp < 5){
				_max = 5;
			}	else if (i_exp >= 5	 && i_exp < 13){
				_max = 13;
			}	else if (i_exp >= 13 && i_exp < 25){
				_max = 25;
			}	else if (i_exp >= 25 && i_exp < 45){
				_max = 45;
			}	else if (i_exp >= 45 && i_exp < 77){
				_max = 77;
			}	else if (i_exp >= 77 && i_exp < 129){
				_max = 129;
			}	else if (i_exp >= 129 && i_exp < 212){
				_max = 212;
			}	else if (i_exp >= 212 && i_exp < 346){
				_max = 346;
			}	else if (i_exp >= 346 && i_exp < 560){
				_max = 560;
			}	else if (i_exp >= 560 && i_exp < 903){
				_max = 903;
			}	else if (i_exp >= 903 && i_exp < 1452){
				_max = 1452;
			}	else if (i_exp >= 1452 && i_exp < 2331){
				_max = 2331;
			}	else if (i_exp >= 2331 && i_exp < 3738){
				_max = 3738;
			}	else if (i_exp >= 3738 && i_exp < 5989){
				_max = 5989;
			}	else if (i_exp >= 5989 && i_exp < 9591){
				_max = 9591;
			}	else if (i_exp >= 9591 && i_exp < 15355){
				_max = 15355;
			}	else if (i_exp >= 15355 && i_exp < 24578){
				_max = 24578;
			}	else if (i_exp >= 24578 && i_exp < 39335){
				_max = 39335;
			}	else if (i_exp >= 39335 && i_exp < 62946){
				_max = 62946;
			}	else if (i_exp >= 62946){
				_max = i_exp;
			}
			break;
		}
		
		return _max ;
	}
}
