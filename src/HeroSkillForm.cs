/*
 * Holds fixed per-skill tables for six skill slots, with name and icon keys that vary by character
 * row, along with the player's changeable skill levels, states and usage-time strings. Every
 * static getter reads through the instance assigned in Awake, so calling one before that Awake has
 * run dereferences a null instance. ResetSkill clears this object's per-slot progress and also the
 * matching equipment skill points and cooldown flags held by other singletons.
 */
using UnityEngine;

public class HeroSkillForm : MonoBehaviour {

	public static HeroSkillForm instance;
	
	/// <summary>
	/// Indexed [character, slot]; the values are localization keys resolved by GetSkillName, not
	/// display text.
	/// </summary>
	string[,] m_SkillName = { { "cohtap0020" , "cohtap0040" ,  "cohtap007","cohtap009","cohtap012","cohtap014"}
		                     ,{ "cohtap0021"  , "cohtap0041" ,  "cohtap007","cohtap009","cohtap012","cohtap014"}
							 ,{ "cohtap0022"  , "cohtap0042" ,  "cohtap007","cohtap009","cohtap012","cohtap014"}
							 ,{ "cohtap0023"  , "cohtap0043" ,  "cohtap007","cohtap009","cohtap012","cohtap014"}
							 ,{ "cohtap0024"  , "cohtap0044" ,  "cohtap007","cohtap009","cohtap012","cohtap014"}
							 };
	string[,] m_SkillIconName = { { "SC001" , "SC002" ,  "SC003","SC004","SC005","SC006"}
		                         ,{ "SC001" , "SC002" ,  "SC003","SC004","SC005","SC006"}
		                         ,{ "SC001" , "SC002" ,  "SC003","SC004","SC005","SC006"}
		                         ,{ "SC001" , "SC002" ,  "SC003","SC004","SC005","SC006"}
		                         ,{ "SC001" , "SC002" ,  "SC003","SC004","SC005","SC006"}
							     };
	float[] m_SkillFunction = {70,3,0.03f,50,30,5};
	int[] m_UnlockLevel = {50,100,200,300,400,500,15};
	double[] m_SKspace = {160.0f,100.0f,140.0f,110.0f,130.0f,130.0f};
	/// <summary>
	/// Base cooldown and duration per slot; the info panel multiplies these by artifact factors and
	/// labels the result in seconds.
	/// </summary>
	int[] m_CoolDown = {600,600,1800,1800,3600,3600};
	float[] m_DurationTime = {1f,30,30,30,30,30};

	public float[] m_HeroAddition = {1f,1,1,1,1,1};
	public int[] m_SkillLv = new int[6];
	public int[] m_SkillState = new int[6];
	public string[] m_UsageTime = {"","","","","",""};
	//技能系列

	//hero系列
	public int m_ChangeHeroState = 0;
	public float m_ChangeHeroDurationTime = 30f;
	public string m_ChangeHeroUsageTime = "";

	/// <summary>
	/// The getters use whichever object ran Awake most recently.
	/// </summary>
	void Awake(){
		instance = this;
	}

	//技能系列
	public static string GetSkillName(int i_characternumber,int i_number){
		// The key is looked up in the row for the given character, and the localized text is
		// fetched again on every call.
		return TextLocalization.Language.text(instance.m_SkillName[i_characternumber,i_number]);
	}
	public static string GetSkillIconName(int i_characternumber,int i_number){
		return instance.m_SkillIconName[i_characternumber,i_number];
	}
	public static float GetSkillFunction(int i_number){
		return instance.m_SkillFunction[i_number];
	}
	public static double GetSKspace(int i_number){
		return instance.m_SKspace[i_number];
	}
	public static int GetSkillLv(int i_number){
		return instance.m_SkillLv[i_number];
	}
	public static int GetUnlockLevel(int i_number){
		return instance.m_UnlockLevel[i_number];
	}
	public static int GetCoolDown(int i_number){
		return instance.m_CoolDown[i_number];
	}
	public static float GetDurationTime(int i_number){
		return instance.m_DurationTime[i_number];
	}
	public static int GetSkillState(int i_number){
		return instance.m_SkillState[i_number];
	}
	public static string GetUsageTime(int i_number){
		return instance.m_UsageTime[i_number];
	}

	/// <summary>
	/// The loop runs over m_SkillLv's six entries, so EquipmentForm.m_SkillPoints and the control's
	/// m_HeroSkill must each have at least six entries.
	/// </summary>
	public static void ResetSkill()
	{
		for(int i = 0; i<instance.m_SkillLv.Length; i++)
		{
			instance.m_SkillLv [i] = 0;
			instance.m_SkillState [i] = 0;
			instance.m_UsageTime [i] ="";

			EquipmentForm.instance.m_SkillPoints[i] = 0;
			PxTapGameControl.instance.m_Clontrol.m_HeroSkill[i].m_isCD = false;
		}
	}
}
