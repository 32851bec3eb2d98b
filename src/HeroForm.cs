/*
 * Holds the hero's tap-attack state in a scene-wide singleton that Awake assigns, and other
 * components read and write its fields directly. HeroItem writes m_AttackDamage, m_SpendCoin and
 * m_CharacterLV after each purchase. GetAllTouchDamage applies the two percentage buffs to the
 * base damage. The static members hold equipment collections shared by every instance.
 */
using UnityEngine;
using System.Collections;
public class HeroForm : MonoBehaviour
{
    /// <summary>
    /// Stays null until a HeroForm runs Awake, so any earlier reads of instance get null.
    /// </summary>
    public static HeroForm instance;

	public double m_AttackDamage = 1;
	public GameSecurity.safeDouble m_DamageBuff;	// (%)
	
	/// <summary>
	/// The price of the next single level step. HeroItem replaces it with the new step cost after
	/// every purchase.
	/// </summary>
	public double m_SpendCoin = 5;
		
	public GameSecurity.safeInt m_CharacterLV;
	/// <summary>
	/// HeroItem reads this as the purchase mode: 1, 10 or 100 buys that many levels, and any other
	/// value buys as many levels as the coins cover.
	/// </summary>
	public GameSecurity.safeInt m_LvUpxN= 1;
		
	public GameSecurity.safeDouble m_ChangeBuffPetDPS= 0;
	public GameSecurity.safeInt m_ChangeBuffAFLeveUp= 0;
	public GameSecurity.safeFloat m_ChangeBuffEMAby= 1;
	public GameSecurity.safeInt m_ChangeBuffSkillLevel= 0;

	public GameSecurity.safeInt m_TouchAttackState = 0;
	public GameSecurity.safeInt m_SlideAttackState = 0;

    public GameSecurity.safeDouble m_DamageServerBuff;	// (%)
	public GameSecurity.safeDouble m_AddCoinServerBuff;	// (%)
	public GameSecurity.safeInt m_RewardServerBuff;
		
		void Awake(){
			instance = this;
		}
		
		public double GetAllTouchDamage()	//計算點打傷害
		{
				// The buffs multiply rather than add. For example, damage 100 with a 20% buff and
				// a 10% server buff gives 100*1.2*1.1 = 132.
				return m_AttackDamage*(1d+(double)m_DamageBuff/100d)*(1d+(double)m_DamageServerBuff/100d);
		}
		
		public double GetDMG()
		{
				return m_AttackDamage;
		}
		
		public double GetSpendCoin()
		{
				return m_SpendCoin;
		}
		
//Equipment
//Equipment
public static string m_EM3xx = "300";
public static string m_EM4xx = "400";
public static System.Collections.ArrayList m_EMAxx = new System.Collections.ArrayList();
public static System.Collections.ArrayList m_EMAxX = new System.Collections.ArrayList();
public static System.Collections.ArrayList m_EMAxY = new System.Collections.ArrayList();
public static EquipmentMapEdit[] m_EMObj;
public static int m_EMCount;
public static int m_EMMaxCount = 0;
public static PaperDollObj m_HeroSheep;
//Equipment
//Equipment

}
