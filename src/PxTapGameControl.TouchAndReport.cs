/*
 * Handles taps on the battle target and refreshes and reports the player's progress. A valid tap
 * bumps the touch counters, then damages m_NowBakemono in one of two ways: a flat multiplied hit
 * in the weekly or activity boss scene, or elsewhere a crit-rolled touch hit that may also spawn
 * pooled effects and spray coins. Either way BakemonoisDeath then receives the remaining HP.
 * UIUpdateNOW refreshes the upgrade panels at once and flags a save, while UpdateUI does the same
 * refresh after m_WaitTime through a coroutine gated by m_isReturn and saves at its end; both also
 * raise stored maxima and grant unlock notices. BeforeReportBattle sends a JSON snapshot of PXSave
 * counters to the server, and OnBattleReport then applies the buff window, rank button and VIP
 * icons and chains the daily and achievement queries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using SimpleJSON;
using ElbeTix;
using System.Linq;


public partial class PxTapGameControl : MonoBehaviour
{
	#region 點擊相關計算 

	//點擊攻擊怪物
	public void TouchDamage (string _TouchName,bool _isLongTouch)
	{

		// Only these three names count as a hit; any other name does nothing, not even the
		// counters below. The two TonTon names are also the special red target that gets a bigger
		// crit chance and damage further down.
		if (_TouchName == "Touch_Panel" || _TouchName == "TonTon" || _TouchName == "TonTon(Clone)") {
			SetCameraZoom ();

			// Lifetime and daily tap counts rise in both scene modes, before any damage;
			// BeforeReportBattle reports them and the UI refresh checks TouchCount against the
			// unlock thresholds.
			PXSave.instance.TouchCount += 1;
			PXSave.instance.Daily_TouchCount += 1;
		

			if (m_WeekOrActivityBossScene) {
				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget ("Attack");

				// m_WeekOrActivity 0 takes the weekly UI's values and any other value the activity
				// UI's; for example m_DMG 500 with m_DmgMultiple 2 gives 1000. There is no crit
				// roll in this mode.
				double dmg = m_WeekOrActivity == 0 ? (double)m_WeekBossUI.m_DMG * (float)m_WeekBossUI.m_DmgMultiple
                                        : (double)m_ActivityBossUI.m_DMG * (float)m_ActivityBossUI.m_DmgMultiple;
				// m_TotalDMG is only added to in this boss-scene branch.
				m_TotalDMG += dmg;

				// The multiple is already folded into dmg, so the multiplier argument here is a
				// plain 1.
				m_NowBakemono.IsDamage (0, dmg, 1, false, false, false, false);

				// HP is read back after the hit so that BakemonoisDeath judges the updated value.
				m_BossHP = m_NowBakemono.m_HP;
				BakemonoisDeath (m_BossHP);
			} else {

				// Effects come only from short taps while m_isType is below 2.
				// m_NewAttackTouchCount works as a cooldown: a spawn sets it to 1, each later tap
				// counts it up to 21, and the next tap resets it to 0. A spawn therefore comes at
				// most once every 22 eligible taps.
				if (!_isLongTouch && m_isType < 2) {
					if (m_NewAttackTouchCount <= 0) {
                        // m_TouchAttackState sets the cap on m_NewAttackTouchEffectMax: state 1
                        // allows a new effect only while it is below 1, state 2 below 5 and state
                        // 3 below 10. Once the cap is reached the count stays at 0 and no cooldown
                        // runs. This file only ever increases m_NewAttackTouchEffectMax.
                        if (HeroForm.instance.m_TouchAttackState == 1) {

                            if (m_NewAttackTouchEffectMax < 1) {
                                //要在怪物位置生成攻擊特效
                                int rnd = UnityEngine.Random.Range(0, m_Clontrol.m_BakemonoNewAttackUI.Length);
                                Vector3 posi = m_Clontrol.m_BakemonoNewAttackUI[rnd].transform.position;
                                // The effect lands at a random point inside the chosen widget. For
                                // example a width of 200 gives a half extent of 100 * 0.0015625 =
                                // 0.15625 world units each side of its position.
                                float halfWidth = m_Clontrol.m_BakemonoNewAttackUI[rnd].width / 2 * 0.0015625f;
                                float halfHeight = m_Clontrol.m_BakemonoNewAttackUI[rnd].height / 2 * 0.0015625f;
                                NewAttackTouchEffect t = ObjectPool.instance.GetObj<NewAttackTouchEffect>("TouchAttack1");
                                // The jittered position is multiplied by 25 as a whole. For
                                // example x = 0.2 ± 0.15625 lands between 1.09375 and 8.90625; z
                                // stays 0.
                                t.Setup(new Vector3(posi.x + UnityEngine.Random.Range(-halfWidth, halfWidth), posi.y + UnityEngine.Random.Range(-halfHeight, halfHeight)) * 25);
                                m_NewAttackTouchEffectMax += 1;
                                // Only state 1 resets m_NewAttackTouchResetTime; states 2 and 3
                                // leave it alone.
                                m_NewAttackTouchResetTime = 0;
                                m_NewAttackTouchCount += 1;
                            }

                        } else if (HeroForm.instance.m_TouchAttackState == 2) {
                            // Same spawn as above with the "TouchAttack2" pool, allowing up to
                            // five effects.
                            if (m_NewAttackTouchEffectMax < 5) {

                                //要在怪物位置生成攻擊特效
                                int rnd = UnityEngine.Random.Range(0, m_Clontrol.m_BakemonoNewAttackUI.Length);
                                Vector3 posi = m_Clontrol.m_BakemonoNewAttackUI[rnd].transform.position;
                                float halfWidth = m_Clontrol.m_BakemonoNewAttackUI[rnd].width / 2 * 0.0015625f;
                                float halfHeight = m_Clontrol.m_BakemonoNewAttackUI[rnd].height / 2 * 0.0015625f;
                                NewAttackTouchEffect t = ObjectPool.instance.GetObj<NewAttackTouchEffect>("TouchAttack2");
                                t.Setup(new Vector3(posi.x + UnityEngine.Random.Range(-halfWidth, halfWidth), posi.y + UnityEngine.Random.Range(-halfHeight, halfHeight)) * 25);
                                m_NewAttackTouchEffectMax += 1;
                                m_NewAttackTouchCount += 1;
                            }
                        } else if (HeroForm.instance.m_TouchAttackState == 3) {

                            // Same as state 2 with a cap of ten effects.
                            if (m_NewAttackTouchEffectMax < 10) {

                                    //要在怪物位置生成攻擊特效
                                    int rnd = UnityEngine.Random.Range(0, m_Clontrol.m_BakemonoNewAttackUI.Length);
                                    Vector3 posi = m_Clontrol.m_BakemonoNewAttackUI[rnd].transform.position;
                                    float halfWidth = m_Clontrol.m_BakemonoNewAttackUI[rnd].width / 2 * 0.0015625f;
                                    float halfHeight = m_Clontrol.m_BakemonoNewAttackUI[rnd].height / 2 * 0.0015625f;
                                    NewAttackTouchEffect t = ObjectPool.instance.GetObj<NewAttackTouchEffect>("TouchAttack2");
                                    t.Setup(new Vector3(posi.x + UnityEngine.Random.Range(-halfWidth, halfWidth), posi.y + UnityEngine.Random.Range(-halfHeight, halfHeight)) * 25);
                                    m_NewAttackTouchEffectMax += 1;
                                    m_NewAttackTouchCount += 1;
                                }

                        }

                    } else if (m_NewAttackTouchCount > 20) {
						// The cooldown ends here: the count goes back to 0, so the next eligible
						// tap can spawn an effect.
						m_NewAttackTouchCount = 0;
					} else {
						m_NewAttackTouchCount += 1;
					}
				} else if (m_NewAttackTouchEffectMax > 0) {
					// Long taps, and taps while m_isType is 2 or more, still advance the counter,
					// but only while some effect has been spawned.
					m_NewAttackTouchCount += 1;
				}



				// The red target adds 0.2 to the crit fraction, which is 20 percentage points
				// after the ×100 below, and multiplies damage by 4.
				bool special_red_ton = _TouchName == "TonTon" || _TouchName == "TonTon(Clone)";
				float special_crit_extra = special_red_ton ? 0.2f : 0f;
				float special_damage_mul = special_red_ton ? 4f : 1f;
				// Range(1, 101) gives an integer from 1 to 100. m_Crit, the red bonus and the pet
				// crit are fractions scaled by 100, while the artifact and equipment terms are
				// already percents, and the sum is capped at 100. For example 0.05 + 0.2 + 0.01
				// gives 26, and adding 4 + 3 + 2 gives 35, so rolls from 1 to 35 crit. A total of
				// 0 or less never crits.
				bool crit = UnityEngine.Random.Range(1, 100 + 1) <= Mathf.Min((m_Crit + special_crit_extra + PetForm.GetPetSkillCrit()) * 100 + ArtifactForm.instance.m_Crit + (float)EquipmentForm.GetCrity() + (float)SoulEquipmentForm.GetCrity(), 100);//判定爆擊
				// For example m_CritDamage 3 with bonuses totalling 50 gives 3 × 1.5 = 4.5. A
				// non-crit hit uses 1.
				float critResult = crit ? m_CritDamage * (1 + (PetForm.GetPetSkillCritDamage() + ArtifactForm.instance.m_CritDamage + (float)EquipmentForm.GetCrityDamage() + (float)SoulEquipmentForm.GetCrityDamage()) / 100) : 1;//判定爆擊傷害


				DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget ("Attack");


				//回蹲砂金幣
				if (HeroSkillForm.GetSkillState(5) == 2 || HeroSkillForm.GetSkillState(5) == 4)
					SprayCGValue.instance.SetCoin(1, m_NowBakemono.m_Money * (m_TouchCoin / 100f), WoolControl.Posinion);


				//怪物受到攻擊
				m_NowBakemono.IsDamage(0, HeroForm.instance.GetAllTouchDamage(), critResult * special_damage_mul, crit, special_red_ton, false, false);
				// A crit shakes the view, counts toward both crit totals and adds the same product
				// that was passed to IsDamage to m_Dps; a non-crit adds only the base touch
				// damage.
				if (crit) {

					Wobble();
					PXSave.instance.CritCount += 1;
					PXSave.instance.Daily_CritCount += 1;

					m_Dps += (HeroForm.instance.GetAllTouchDamage() * (critResult * special_damage_mul));
				} else {

					m_Dps += (HeroForm.instance.GetAllTouchDamage());
				}


				// HP is read after the hit, as in the boss branch, before the death check.
				m_BossHP = m_NowBakemono.m_HP;

				BakemonoisDeath(m_BossHP);
			}
		}
	}


	//更新UI
	public void UpdateUI (string error, string message)
	{

		// m_isReturn stays true while the coroutine is pending, so calls in that window are
		// dropped rather than queued; the one pending refresh reads state after its wait.
		if (m_isReturn)
			return;

		StartCoroutine(UIUpdate());

	}


	//更新UI NOW
	public void NowUpdateUI (string error, string message)
	{
		// Runs the same refresh synchronously; unlike the coroutine it flags a deferred save
		// instead of saving.
		UIUpdateNOW();
	}




	public void UIUpdateNOW ()
	{
		// m_DDMGpasu is cleared before the panels are rebuilt.
		PetForm.instance.m_DDMGpasu = 0;
		
		//更新全部欄位名稱
		m_Clontrol.m_EquipmentField.SetValue();
		// Each hero skill row gets the character, its level, skill level i and the current coin as
		// a double.
		for (int i = 0; i < m_Clontrol.m_CharacterSkillField.m_HeroSkillItem.Length; i++) {
			m_Clontrol.m_CharacterSkillField.m_HeroSkillItem[i].SetItem(m_Character, (int)HeroForm.instance.m_CharacterLV,
                                                                        HeroSkillForm.GetSkillLv(i), (double)PXSave.instance.coin);
		}

		for (int i = 0; i < m_Clontrol.m_OtherItemField.m_CashItem.Length; i++) {
			m_Clontrol.m_OtherItemField.m_CashItem[i].SetCashItem();

		}

		// m_Pet.Length drives the loop, so m_SummonPetField.m_Item must have at least as many
		// entries.
		for (int i = 0; i < m_Pet.Length; i++) {
			m_Clontrol.m_SummonPetField.m_Item[i].SetItem(PetForm.GetLv(i), PetForm.GetPetState(i), PetForm.GetEvolution(i));
		}

	
		//更新神氣法寶
		for (int i = 0; i < ArtifactForm.instance.GetAFHaveCount(); i++) {
			m_Clontrol.m_ArtifactField.m_AFItem[i].SetBtnState();
		}
		m_Clontrol.m_ArtifactField.m_AFBuyItem.SetSpendLabel();
		//面板金錢			
		m_Clontrol.m_CharacterSkillField.m_HeroItem.SetItem(m_Character, (int)HeroForm.instance.m_CharacterLV);
		m_Clontrol.m_CharacterSkillField.m_HeroReItem.SetItem((int)PXSave.instance.NowLevel);

		// The stage record is kept one above NowLevel.
		int level = PXSave.instance.NowLevel + 1;

		// Each record is replaced only by a larger current value. MaxLevel is clamped to 3500 only
		// when it is not raised: a stored 3600 with level 3000 becomes 3500, but a stored 3400
		// with level 3600 becomes 3600.
		PXSave.instance.MaxCoin = PXSave.instance.MaxCoin < PXSave.instance.coin ? PXSave.instance.coin : PXSave.instance.MaxCoin;
		PXSave.instance.MaxLevel = PXSave.instance.MaxLevel < level ? level : Math.Min(PXSave.instance.MaxLevel, 3500);
		// The new maxima are wrapped in the GameSecurity types that these fields hold.
		PXSave.instance.MaxPetDps = PXSave.instance.MaxPetDps < PetForm.GetAllDPS() ? (GameSecurity.safeDouble)PetForm.GetAllDPS() : PXSave.instance.MaxPetDps;
		PXSave.instance.MaxPetLv = PXSave.instance.MaxPetLv < PetForm.GetAllLv() ? (GameSecurity.safeInt)PetForm.GetAllLv() : PXSave.instance.MaxPetLv;

		PXSave.instance.TcCount = PXSave.instance.TcCount < PXSave.instance.TransCrystal ? PXSave.instance.TransCrystal : PXSave.instance.TcCount;

		// The else-if chain grants at most one touch unlock per refresh, lowest threshold first. A
		// count past 20000 with nothing earned yet gives Touch1 now and Touch2 on the next
		// refresh. The bracket tags colour the unlock name.
		if(PXSave.instance.TouchCount >= 1000 && !PXSave.instance.NewAttack[0])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") +  "[0080DD]" + TextLocalization.Language.text("Touch1") + "[-]");
			PXSave.instance.NewAttack[0] = true;
		}
		else if (PXSave.instance.TouchCount >= 20000 && !PXSave.instance.NewAttack[1])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") + "[0080DD]" + TextLocalization.Language.text("Touch2") + "[-]");
			PXSave.instance.NewAttack[1] = true;
		}
		else if ((PXSave.instance.TouchCount >= 400000) && !PXSave.instance.NewAttack[2])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") + "[0080DD]" + TextLocalization.Language.text("Touch3") + "[-]");
			PXSave.instance.NewAttack[2] = true;
		}

		// The check-in chain is independent of the touch chain, so one refresh can show two
		// notices. It uses strict greater-than: above 1, 3 and 12 check-ins set indices 3 to 5.
		if((GameServer.playerInfo.checkinTotal > 1) && !PXSave.instance.NewAttack[3])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") + "[0080DD]" + TextLocalization.Language.text("Slide1") + "[-]");
			PXSave.instance.NewAttack[3] = true;
		}
		else if((GameServer.playerInfo.checkinTotal > 3) && !PXSave.instance.NewAttack[4])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") + "[0080DD]" + TextLocalization.Language.text("Slide2") + "[-]");
			PXSave.instance.NewAttack[4] = true;
		}
		else if ((GameServer.playerInfo.checkinTotal > 12) && !PXSave.instance.NewAttack[5])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") + "[0080DD]" + TextLocalization.Language.text("Slide3") + "[-]");
			PXSave.instance.NewAttack[5] = true;
		}
		
		// Instead of saving here, this sets the toSave flag and a saveTimer of 0.2 for a later
		// save.
		toSave = true;
		saveTimer = 0.2f;
	}


    /// <summary>
    /// m_isReturn is set before the wait and cleared only after the save, so a stopped coroutine
    /// would leave UpdateUI returning early.
    /// </summary>
    IEnumerator UIUpdate ()
	{
		m_isReturn = true;

		// Calls arriving during this wait are merged into this single refresh.
		yield return new WaitForSeconds(m_WaitTime);
		PetForm.instance.m_DDMGpasu = 0;
		
		//更新全部欄位名稱
		m_Clontrol.m_EquipmentField.SetValue();
		for (int i = 0; i < m_Clontrol.m_CharacterSkillField.m_HeroSkillItem.Length; i++) {
			m_Clontrol.m_CharacterSkillField.m_HeroSkillItem[i].SetItem(m_Character, (int)HeroForm.instance.m_CharacterLV,
                                                                        HeroSkillForm.GetSkillLv(i), (double)PXSave.instance.coin);
		}

		for (int i = 0; i < m_Clontrol.m_OtherItemField.m_CashItem.Length; i++) {
			m_Clontrol.m_OtherItemField.m_CashItem[i].SetCashItem();
		}

		for (int i = 0; i < m_Pet.Length; i++) {
			m_Clontrol.m_SummonPetField.m_Item[i].SetItem(PetForm.GetLv(i), PetForm.GetPetState(i), PetForm.GetEvolution(i));
		}


	
		//更新神氣法寶
		for (int i = 0; i < ArtifactForm.instance.GetAFHaveCount(); i++) {
			m_Clontrol.m_ArtifactField.m_AFItem[i].SetBtnState();
		}
		m_Clontrol.m_ArtifactField.m_AFBuyItem.SetSpendLabel();
		//面板金錢			
		m_Clontrol.m_CharacterSkillField.m_HeroItem.SetItem(m_Character, (int)HeroForm.instance.m_CharacterLV);
		m_Clontrol.m_CharacterSkillField.m_HeroReItem.SetItem((int)PXSave.instance.NowLevel);

		int level = PXSave.instance.NowLevel + 1;

		PXSave.instance.MaxCoin = PXSave.instance.MaxCoin < PXSave.instance.coin ? PXSave.instance.coin : PXSave.instance.MaxCoin;
		PXSave.instance.MaxLevel = PXSave.instance.MaxLevel < level ? level : Math.Min(PXSave.instance.MaxLevel, 3500);
		PXSave.instance.MaxPetDps = PXSave.instance.MaxPetDps < PetForm.GetAllDPS() ? (GameSecurity.safeDouble)PetForm.GetAllDPS() : PXSave.instance.MaxPetDps;
		PXSave.instance.MaxPetLv = PXSave.instance.MaxPetLv < PetForm.GetAllLv() ? (GameSecurity.safeInt)PetForm.GetAllLv() : PXSave.instance.MaxPetLv;

		PXSave.instance.TcCount = PXSave.instance.TcCount < PXSave.instance.TransCrystal ? PXSave.instance.TransCrystal : PXSave.instance.TcCount;

		if(PXSave.instance.TouchCount >= 1000 && !PXSave.instance.NewAttack[0])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") +  "[0080DD]" + TextLocalization.Language.text("Touch1") + "[-]");
			PXSave.instance.NewAttack[0] = true;
		}
		else if (PXSave.instance.TouchCount >= 20000 && !PXSave.instance.NewAttack[1])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") + "[0080DD]" + TextLocalization.Language.text("Touch2") + "[-]");
			PXSave.instance.NewAttack[1] = true;
		}
		else if ((PXSave.instance.TouchCount >= 400000 ) && !PXSave.instance.NewAttack[2])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") + "[0080DD]" + TextLocalization.Language.text("Touch3") + "[-]");
			PXSave.instance.NewAttack[2] = true;
		}

		if((GameServer.playerInfo.checkinTotal > 1) && !PXSave.instance.NewAttack[3])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") + "[0080DD]" + TextLocalization.Language.text("Slide1") + "[-]");
			PXSave.instance.NewAttack[3] = true;
		}
		else if((GameServer.playerInfo.checkinTotal > 3) && !PXSave.instance.NewAttack[4])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") + "[0080DD]" + TextLocalization.Language.text("Slide2") + "[-]");
			PXSave.instance.NewAttack[4] = true;
		}
		else if ((GameServer.playerInfo.checkinTotal > 12) && !PXSave.instance.NewAttack[5])
		{
			TextEffect.Notice(TextLocalization.Language.text("earn") + "[0080DD]" + TextLocalization.Language.text("Slide3") + "[-]");
			PXSave.instance.NewAttack[5] = true;
		}
		
		// This path saves at once through PXSave.save(false), then reopens UpdateUI.
		PXSave.save(false);
		m_isReturn = false;
	}

    public void BeforeReportBattle ()
	{
		// OfflineTime takes the server clock before the report is built.
		PXSave.instance.OfflineTime = GameServer.ServerTime;

		// The offline tip is shown only when the push setting is off.
		if (!SystemSettings.SettingData.instance.push)
			OfflineTip ();
	
		// m_isRank is echoed back as "pstate" only when m_ReturnRank is set; otherwise 0 is sent.
		m_isRank = GameServer.playerStats ["pstate"].AsInt;

		// result is a field that is rebuilt from scratch on every call.
		result = new JSONClass ();
		result ["baccarat"].AsBool = true;
		result ["xp"].AsFloat = 0;
		result ["coin"].AsDouble = PXSave.instance.coin;
		result ["gem"].AsDouble = PXSave.instance.gem;
		// Sends the larger of the local and server TransCrystal, so a lower local value does not
		// overwrite the server's.
		result ["TransCrystal"].AsDouble = PXSave.instance.TransCrystal < GameServer.playerStats ["TransCrystal"].AsDouble ? (GameSecurity.safeDouble)GameServer.playerStats ["TransCrystal"].AsDouble : PXSave.instance.TransCrystal;
		result ["NowLevel"].AsInt = PXSave.instance.NowLevel;
		result ["HeroCount"].AsInt = PXSave.instance.NowHeros;
		result ["Peeling"].AsInt = PXSave.instance.Peeling;
		result ["PrestigeCount"].AsDouble = PXSave.instance.ReincarnCount;
		result ["TouchCount"].AsDouble = PXSave.instance.TouchCount;
		result ["TouchPowCount"].AsDouble = PXSave.instance.CritCount;
		result ["AllPetDeathCount"].AsDouble = PXSave.instance.AllPetDeathCount;
		result ["AllPetLevel"].AsInt = PetForm.GetAllLv ();
		result ["dailyKillMonster"].AsDouble = PXSave.instance.Daily_KillBakemonoCount;
		result ["dailyKillWing"].AsDouble = PXSave.instance.Daily_TouchRewardCount;

		result ["petform"] = " ";
		result ["characterform"] = " ";
		result ["pstate"].AsInt = m_ReturnRank ? m_isRank : 0;
		result ["TopTransCrystal"].AsDouble = PXSave.instance.TcCount;
		result ["Artifact"].AsInt = ArtifactForm.instance.GetAFHaveCount ();
		result ["DPS"].AsDouble = HeroForm.instance.GetDMG ();
		// The time is formatted as 24-hour year-month-day hours:minutes:seconds.
		result ["LastTransTime"] = PXSave.instance.LastTransTime.ToString("yyyy-MM-dd HH:mm:ss");
		result ["myLv"].AsInt = (int)HeroForm.instance.m_CharacterLV;

            #region 榜單

            JSONClass jss;

            #region 怪物
            // Every mission entry has the same shape: a dataValue and a matching dataValueAchieve,
            // type "number" and an achieve code, plus dailyDone "1" with a dataValueDaily where
            // there is a daily count. jss gets a new object each time, so entries share no data.
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = PXSave.instance.KillBakemonoCount;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = PXSave.instance.KillBakemonoCount;
            jss ["dailyDone"] = "1";
            jss ["dataValueDaily"].AsDouble = PXSave.instance.Daily_KillBakemonoCount;

            result ["TotalKillMonster"] = jss;
            #endregion

            #region BOSS
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = PXSave.instance.KillBossCount;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = PXSave.instance.KillBossCount;
            jss ["dailyDone"] = "1";
            jss ["dataValueDaily"].AsDouble = PXSave.instance.Daily_KillBossCount;

            result ["TotalKillBoss"] = jss;
            #endregion

            #region 翅膀
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = PXSave.instance.KillMoneyBakemonoCount;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = PXSave.instance.KillMoneyBakemonoCount;
            jss ["dailyDone"] = "1";
            jss ["dataValueDaily"].AsDouble = PXSave.instance.Daily_KillMoneyBakemonoCount;

            result ["TotalKillWing"] = jss;
            #endregion

            #region 點擊海豹
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = PXSave.instance.TouchCount;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = PXSave.instance.TouchCount;
            jss ["dailyDone"] = "1";
            jss ["dataValueDaily"].AsDouble = PXSave.instance.Daily_TouchCount;

            result ["TouchCountMission"] = jss;
            #endregion

            #region 爆擊成功
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = PXSave.instance.CritCount;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = PXSave.instance.CritCount;
            jss ["dailyDone"] = "1";
            jss ["dataValueDaily"].AsDouble = PXSave.instance.Daily_CritCount;

            result ["TouchPowCountMS"] = jss;
            #endregion

            #region 鰭肉大費
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            // This entry and the MaxLevel and teaching entries carry no daily part.
            jss ["dataValue"].AsDouble = PXSave.instance.SkillCount;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = PXSave.instance.SkillCount;

            result ["TouchSkillNo1"] = jss;
            #endregion

            #region 滑滑滑
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = (float)PXSave.instance.MaxLevel;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = (float)PXSave.instance.MaxLevel;

            result ["NowLevelMission"] = jss;
            #endregion

            #region 金幣滾滾
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = PXSave.instance.coin;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = PXSave.instance.coin;
            // Only CoinMission and ArtifactMission set "cmp".
            jss ["cmp"].AsBool = true;

            result ["CoinMission"] = jss;
            #endregion

            #region 骰骰骰
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = PXSave.instance.TcCount;
            jss ["dataType"] = "number";
            // TransCrystalMission is the only entry sent with achieve "1".
            jss ["achieve"] = "1";
            jss ["dataValueAchieve"].AsDouble = PXSave.instance.TcCount;

            result ["TransCrystalMission"] = jss;
            #endregion

            #region 法寶大師
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = ArtifactForm.instance.GetAFHaveCount ();
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = ArtifactForm.instance.GetAFHaveCount ();
            jss ["cmp"].AsBool = true;

            result ["ArtifactMission"] = jss;
            #endregion

            #region 12000DPS
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = PXSave.instance.MaxPetDps;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = PXSave.instance.MaxPetDps;

            result ["DPSMission"] = jss;
            #endregion

            #region 海豹王國
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = (float)PXSave.instance.MaxPetLv;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            // Unlike the other entries, dataValueAchieve is sent here as a string.
            jss ["dataValueAchieve"] = PXSave.instance.MaxPetLv.ToString ();
            jss ["dailyDone"] = "1";
            jss ["dataValueDaily"].AsDouble = PXSave.instance.Daily_PetLevel;

            result ["AllPetLevelMission"] = jss;
            #endregion

            #region 小海豹之眼
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = (float)PXSave.instance.TouchRewardCount;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = (float)PXSave.instance.TouchRewardCount;
            jss ["dailyDone"] = "1";
            jss ["dataValueDaily"].AsDouble = PXSave.instance.Daily_TouchRewardCount;

            result ["TouchSmallEye"] = jss;
            #endregion

            #region 新手很菜
            jss = new JSONClass ();
            jss ["updateSetting"].AsBool = true;
            jss ["dataValue"].AsDouble = (float)PXSave.instance.TeachProgress;
            jss ["dataType"] = "number";
            jss ["achieve"] = "2";
            jss ["dataValueAchieve"].AsDouble = (float)PXSave.instance.TeachProgress;

            result ["NoviceTeach"] = jss;
            #endregion


			// KillDayBoss is added only when m_DailyBossUpdate is 1 and the server's daily record
			// is still 0; every value is 1 and "inc" is set. This method does not reset
			// m_DailyBossUpdate.
			if (m_DailyBossUpdate == 1 && GameServer.DailyDone["KillDayBoss"].AsInt == 0) {
				jss = new JSONClass ();
				jss ["updateSetting"].AsBool = true;
				jss ["dataValue"].AsDouble = (double)m_DailyBossUpdate;
				jss ["dataType"] = "number";
				jss ["achieve"] = "2";
				jss ["dataValueAchieve"].AsDouble = (double)m_DailyBossUpdate;
				jss ["dailyDone"] = "1";
				jss ["dataValueDaily"].AsDouble = (double)m_DailyBossUpdate;
				jss ["inc"].AsBool = true;

				result ["KillDayBoss"] = jss;
			}
        #endregion

		DeBug ("ReportBattleUptateJson:" + result.ToString ());
		// Sends the snapshot; OnBattleReport handles the reply.
		GameServer.reportBattle (result, OnBattleReport);	

	}
		
	private void OnBattleReport (string error, JSONClass message)
	{
		// On error nothing below runs: the buffs, rank button and VIP icons keep their state and
		// the daily and achievement queries are not started.
		if (error != null) {
                return;
		}

		// A text equal to its own key is treated as absent. The buff window comes from the start
		// and end texts, exclusive at both ends.
		if (TextLocalization.Language.text("ServerBuffStart") != "ServerBuffStart") {
			DateTime startTime = System.Convert.ToDateTime (TextLocalization.Language.text ("ServerBuffStart"));
			DateTime endTime = System.Convert.ToDateTime (TextLocalization.Language.text ("ServerBuffEnd"));
			if (GameServer.ServerTime > startTime && GameServer.ServerTime < endTime) {
				m_Clontrol.m_ServerBuffBtn.SetActive(true);
				// Inside the window each buff value is set only when its text exists, so a missing
				// one keeps its earlier value. Outside the window all three are zeroed and the
				// button is hidden.
				if (TextLocalization.Language.text ("ServerBuffDMG") != "ServerBuffDMG") {
					HeroForm.instance.m_DamageServerBuff = (double.Parse (TextLocalization.Language.text ("ServerBuffDMG")));
				}
				if (TextLocalization.Language.text ("ServerBuffCoin") != "ServerBuffCoin") {
					HeroForm.instance.m_AddCoinServerBuff = (double.Parse (TextLocalization.Language.text ("ServerBuffCoin")));
				}
				if (TextLocalization.Language.text ("ServerBuffReward") != "ServerBuffReward") {
					HeroForm.instance.m_RewardServerBuff = (int.Parse (TextLocalization.Language.text ("ServerBuffReward")));
				}
			} else {
				m_Clontrol.m_ServerBuffBtn.SetActive(false);
				HeroForm.instance.m_DamageServerBuff = 0;
				HeroForm.instance.m_AddCoinServerBuff = 0;
				HeroForm.instance.m_RewardServerBuff = 0;
			}
		}

	
        // Starts the chain dailyDoneQuery, then OnDailyUpdated, then achieveQuery with
        // OnTrophyUpdated.
        GameServer.dailyDoneQuery(OnDailyUpdated);
        NewMail.CheckMail();
        //排名
        m_isRank = GameServer.playerStats["pstate"].AsInt;
		m_RankisStart = GameServer.playerStats ["pstop"].AsInt;
			// The rank button needs "pstop" equal to 1 and at least one reincarnation. In the
			// weekly or activity boss scene it only gets its sprite and is not activated.
			if (m_RankisStart == 1 && PXSave.instance.ReincarnCount > 0) {
                m_Clontrol.m_RankBtn.GetComponent<UISprite>().spriteName = "DayBattle";
                if (!m_WeekOrActivityBossScene) {
                    m_Clontrol.m_RankBtn.SetActive(true);
                }
			} else {
                m_Clontrol.m_RankBtn.SetActive(false);
			}

        //vip標誌
        if (NewAtvice.VIPTrophy[0].achieved || NewAtvice.VIPTrophy[0].collected) {
            for (int i = 0; i < m_VipIcon.Length; i++) {
                m_VipIcon[i].SetActive(true);
            }
            PXSave.instance.isVIP = 1;
        } else {
            for (int i = 0; i < m_VipIcon.Length; i++) {
                m_VipIcon[i].SetActive(false);
            }
            // Otherwise the icons are hidden, but isVIP is only clamped to at least 0, so an
            // earlier 1 stays 1.
            PXSave.instance.isVIP = Mathf.Max((int)PXSave.instance.isVIP, 0);
        }

    }

    private void OnDailyUpdated(string error, string message)
    {
        // On error the chain stops here and the achievement query is not sent.
        if (error != null) {
            return;
        }

        GameServer.achieveQuery(OnTrophyUpdated);
    }
    #endregion

}
