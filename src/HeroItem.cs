/*
 * Drives the hero level-up row. SetItem rebuilds tap damage from pet, artifact, equipment and
 * skill multipliers and stores it in HeroForm. It then simulates the purchase chosen by m_LvUpxN
 * to show its price and damage gain, and enables the button only if the player can afford it.
 * OnLvUpClick runs the same cost stepping but commits the new level, step cost and damage, pays
 * the coins and asks PxTapGameControl to refresh. m_isBtn blocks repeat clicks until SetItem runs
 * again.
 */
using UnityEngine;
using System;

public class HeroItem : MonoBehaviour {

	public int m_Number;

	public UILabel m_NameTxt;
	
	public UITexture m_HeadSprite;
	
	public UILabel m_LvTxt;
	
	public UILabel m_DpsTxt;
	public UILabel m_RankTxt;
	public UILabel m_SpendCoinTxt;
	public GameObject m_LvBtn;	
	public UILabel m_BtnTitle;
	public UILabel m_BtnText;
	
	public HeroReincarn m_ReincarnUI;
	private double m_DPS;
	private bool m_isBtn;
	
	private string[] m_HeadIcon = {"00","01","02","03","04"};
	
	void Start () 
	{
		UIEventListener.Get(m_LvBtn).onClick = OnLvUpClick; 
		UIEventListener.Get(m_HeadSprite.gameObject).onClick = OnEquipmentKuOpen;
		
		Texture2D face = ElbeTix.GameServer.ProfilePic;  
     	if(face == null)
     	face = Resources.Load("SVN_Art_PNG/Alto_Head") as Texture2D;
		m_HeadSprite.mainTexture = face;
	}

	public void SetItem(int i_number , int i_lv)	//取出hero資料
	{
		// The pet all-attack skill percentage and m_DDMGpasu percentage multiply together.
		double atkBy = (1f+PetForm.GetPetSkillAllAtk()/100f)*(1f+PetForm.instance.m_DDMGpasu/100f);
		double af = (1f+ArtifactForm.instance.GetAllAFDPS()/100f)*(1f+ArtifactForm.instance.m_TouchDamage/100f)*OtherSkillForm.GetSkillUtility((int)OtherSkillForm.OhterSKillIndex.LevelUpTapDMG);
		// Each equipment and soul-equipment percentage is cast to int before summing, so
		// fractional percentages are dropped.
		double EMBy = (1f+((int)EquipmentForm.GetAllDamage()+(int)SoulEquipmentForm.GetAllDamage())/100f)*(1f+((int)EquipmentForm.GetTouchDamage()+(int)SoulEquipmentForm.GetTouchDamage())/100f);
		// Level 10 gives 10*1.05^10 ≈ 16.29 before the multipliers. The pet term adds total pet
		// DPS scaled by the pet passive percentage.
		double damage = i_lv * Math.Pow(1.05f,i_lv) * atkBy * af * EMBy + PetForm.GetAllDPS()*(PetForm.GetPetSkillDMGPasu()/100f);;
		HeroForm.instance.m_AttackDamage = damage;

		int l_lv = i_lv;
		
		double l_SC = Math.Floor(HeroForm.instance.GetSpendCoin());
		// l_SC is the current step cost. l_SC2 is a running total of step costs after the
		// m_Upgrade_SD percentage discount, starting with the current step.
		double l_SC2 = Math.Floor(l_SC*(1f-ArtifactForm.instance.m_Upgrade_SD/100f));
		
		if((int)HeroForm.instance.m_LvUpxN==1)
		{
				
				l_lv++;
                // Below 1000 the next cost is floor(level*0.8 + cost), so cost 5 at new level 2
                // becomes floor(6.6) = 6. From 1000 up, each step grows by 7.4%, so 1000 becomes
                // 1074.
                if (l_SC < (double)1000)
                    l_SC = System.Math.Floor(l_lv * 0.8f + l_SC);
                else
                    l_SC = System.Math.Floor(l_SC * 1.074f);

				l_SC2 += Math.Floor(l_SC * (1f-ArtifactForm.instance.m_Upgrade_SD/100f));
				
		}else if((int)HeroForm.instance.m_LvUpxN==10 || (int)HeroForm.instance.m_LvUpxN==100)		//HeroForm.instance.m_LvUpxN為倍數
		{		
				for( int i =0 ; i<(int)HeroForm.instance.m_LvUpxN ; i++ )
				{
						l_lv++;
                        if (l_SC < (double)1000)
                            l_SC = System.Math.Floor(l_lv * 0.8f + l_SC);
                        else
                            l_SC = System.Math.Floor(l_SC * 1.074f);
						
						l_SC2 += Math.Floor(l_SC * (1f-ArtifactForm.instance.m_Upgrade_SD/100f));
				}					
		}else		//買到破產
		{
				
				l_lv++;
                if (l_SC < (double)1000)
                    l_SC = System.Math.Floor(l_lv * 0.8f + l_SC);
                else
                    l_SC = System.Math.Floor(l_SC * 1.074f);

				l_SC2 += Math.Floor(l_SC * (1f-ArtifactForm.instance.m_Upgrade_SD/100f));
				
						// Adds levels one at a time, up to 10000 extra. The loop stops at the
						// first check where the discounted total already exceeds the coins.
						for(int  i =0 ; i<10000; i++ )
				{
						if(l_SC2 > (double)PXSave.instance.coin)
						{
								break;
						}

						l_lv++;
                        if (l_SC < (double)1000)
                            l_SC = System.Math.Floor(l_lv * 0.8f + l_SC);
                        else
                            l_SC = System.Math.Floor(l_SC * 1.074f);
						l_SC2 += Math.Floor(l_SC * (1f-ArtifactForm.instance.m_Upgrade_SD/100f));
				}
				
			
		}
		// The last step added is the price of the level after the purchase. Removing it leaves the
		// price of the l_lv - i_lv levels counted. In mode 1 that is the discounted current cost.
		double nextLvSC = l_SC2 - Math.Floor(l_SC * (1f-ArtifactForm.instance.m_Upgrade_SD/100f));
		double l_damage = l_lv * Math.Pow(1.05f,l_lv) * atkBy * af * EMBy + PetForm.GetAllDPS()*(PetForm.GetPetSkillDMGPasu()/100f);
		// The damage gain shown on the button, measured against the damage already stored for the
		// current level.
		m_DPS = l_damage - damage;
		
		m_Number = i_number;
		m_NameTxt.text = PXSave.instance.playerName;
		m_LvTxt.text = i_lv.ToString();
		m_DpsTxt.text = ACValue.instance.SetString(HeroForm.instance.GetAllTouchDamage());

		// The rank label comes straight from the server stats entry "tickG".
		m_RankTxt.text = (string)ElbeTix.GameServer.playerStats["tickG"];
		m_SpendCoinTxt.text = ACValue.instance.SetString(nextLvSC);
		
		if((double)PXSave.instance.coin >= nextLvSC)
		{	
				m_LvBtn.GetComponent<UISprite>().color = Color.white;
				m_LvBtn.GetComponent<BoxCollider>().enabled = true;
				
				// The localized title's "X" is replaced with the number of levels this purchase
				// would add.
				m_BtnTitle.text = TextLocalization.Language.text("cohtap103_1").Replace("X",(l_lv - i_lv).ToString());
				m_BtnText.text = "+"+ACValue.instance.SetString(m_DPS)+" DMG";
				
		}else{
				m_LvBtn.GetComponent<UISprite>().color = Color.gray;
				m_LvBtn.GetComponent<BoxCollider>().enabled = false;
				
				m_BtnTitle.text = TextLocalization.Language.text("cohtap103");
				m_BtnText.text = TextLocalization.Language.text("cannotAfford");

		}
		// Re-arms OnLvUpClick after a refresh.
		m_isBtn = false;
	}
	
	void OnLvUpClick(GameObject i_go)
	{
		// Ignores clicks after a purchase until SetItem clears the flag. The collider is
		// re-enabled there only when the next price is affordable.
		if(m_isBtn) return;
	
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("LevelUp");

		m_isBtn = true;
		m_LvBtn.GetComponent<BoxCollider>().enabled = false;		//防止連點

		int l_lv = (int)HeroForm.instance.m_CharacterLV;
		// Unlike SetItem, the stored cost is used here without flooring. l_SC2 starts at that
		// undiscounted cost.
		double l_SC = HeroForm.instance.GetSpendCoin();
		double l_SC2 = l_SC;
		
		if((int)HeroForm.instance.m_LvUpxN==1)
		{
				
				l_lv++;
                if (l_SC < (double)1000)
                    l_SC = System.Math.Floor(l_lv * 0.8f + l_SC);
                else
                    l_SC = System.Math.Floor(l_SC * 1.074f);

				// Each new step cost is written back at once, so the 10/100 loop can read it from
				// HeroForm on its next pass.
				HeroForm.instance.m_SpendCoin = l_SC;
				l_SC2 += l_SC;
				
		}else if((int)HeroForm.instance.m_LvUpxN==10 || (int)HeroForm.instance.m_LvUpxN==100)		//HeroForm.instance.m_LvUpxN為倍數
		{		
				for( int i =0 ; i<(int)HeroForm.instance.m_LvUpxN ; i++ )
				{
						l_lv++;
                        if (l_SC < (double)1000)
                            l_SC = System.Math.Floor(l_lv * 0.8f + HeroForm.instance.m_SpendCoin);
                        else
                            l_SC = System.Math.Floor(HeroForm.instance.m_SpendCoin * 1.074f);
						
						HeroForm.instance.m_SpendCoin = l_SC;
						l_SC2 += l_SC;
				}					
		}else		//買到破產
		{

				
				l_lv++;
                if (l_SC < (double)1000)
                    l_SC = System.Math.Floor(l_lv * 0.8f + l_SC);
                else
                    l_SC = System.Math.Floor(l_SC * 1.074f);

				HeroForm.instance.m_SpendCoin = l_SC;
				l_SC2 += l_SC;
				
				for(int  i =0 ; i<10000; i++ )
				{
						// In this mode the discount is applied to the running total before
						// comparing it with the coins.
						if(Math.Floor(l_SC2*(1f-ArtifactForm.instance.m_Upgrade_SD/100f)) > (double)PXSave.instance.coin)
						{
								break;
						}

						l_lv++;
                        if (l_SC < (double)1000)
                            l_SC = System.Math.Floor(l_lv * 0.8f + HeroForm.instance.m_SpendCoin);
                        else
                            l_SC = System.Math.Floor(HeroForm.instance.m_SpendCoin * 1.074f);

						HeroForm.instance.m_SpendCoin = l_SC;
						l_SC2 += l_SC;
				}
		}
		
		// The level is committed before damage is recomputed, because the damage formula uses
		// l_lv.
		HeroForm.instance.m_CharacterLV = l_lv;

		
		double atkBy = (1f+PetForm.GetPetSkillAllAtk()/100f)*(1f+PetForm.instance.m_DDMGpasu/100f);
		double af = (1f+ArtifactForm.instance.GetAllAFDPS()/100f)*(1f+ArtifactForm.instance.m_TouchDamage/100f)*OtherSkillForm.GetSkillUtility((int)OtherSkillForm.OhterSKillIndex.LevelUpTapDMG);
		double EMBy = (1f + ((int)EquipmentForm.GetAllDamage()+(int)SoulEquipmentForm.GetAllDamage())/100f) *
						(1f+((int)EquipmentForm.GetTouchDamage()+(int)SoulEquipmentForm.GetTouchDamage())/100f);
		HeroForm.instance.m_AttackDamage = l_lv * Math.Pow(1.05f,l_lv) * atkBy * af * EMBy + PetForm.GetAllDPS()*(PetForm.GetPetSkillDMGPasu()/100f);

		// The final step cost becomes the stored price of the next level, so it is left out of the
		// charge. For example, cost 5 with no discount becomes 6, l_SC2 = 11 and the player pays
		// 5.
		double coinReal = (l_SC2- l_SC)*(1f-ArtifactForm.instance.m_Upgrade_SD/100f);
		PXSave.pay(InGameCurrency.coin,coinReal);

		PxTapGameControl.instance.UIUpdateNOW();
	}
	
	/// <summary>
	/// Goes through the same path as a real press, including the m_isBtn guard.
	/// </summary>
	public void TeachLvUpClick()
	{
		OnLvUpClick(m_LvBtn);
	}
	
	void OnEquipmentKuOpen(GameObject go)
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		// The reincarnation panel opens only once the next stage number reaches the unlock level
		// of hero skill 6. Otherwise a notice shows that level.
		if((int)PXSave.instance.NowLevel+1 >=HeroSkillForm.GetUnlockLevel(6))
		{
			m_ReincarnUI.OpenUI(0);
		}
		else
		{
			TextEffect.Notice(TextLocalization.Language.text("cohtap316").Replace("[X]",HeroSkillForm.GetUnlockLevel(6).ToString()));
		}
		

	}
	
}
