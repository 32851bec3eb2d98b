/*
 * Runs the timed parts of play: the boss countdown with scheduled boss attacks that can kill a
 * pet, pet death and revival timers, a self-repeating flying-reward loop, a periodic server save,
 * the reincarnation reset with its animation, and mouse and touch input that raycasts into
 * TouchDamage. BossTime ticks every 0.1 s while m_isPlayBoss holds, and each attack that hits
 * starts KillPet, which in turn starts RebornPet. HeroReincarnGO must run first: it resets the
 * saved run and then starts ReincarnAnimation, which waits for PetForm.m_isResetPet to clear
 * before it rebuilds the level and restarts FlyRewardShow. m_isReward gates the reward loop, and
 * m_TouchTime throttles held input for both input methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using ElbeTix;
using GameSecurity;
using System;
using Random = UnityEngine.Random;

public partial class PxTapGameControl : MonoBehaviour
{
    /// <summary>
    /// Waits until m_isEranBossSOL clears and then another 1.5 s before it sprays coins, adding 5
    /// to the amount while TeachTrophy[0] is not achieved. The coins come from one randomly picked
    /// wool's position.
    /// </summary>
    private IEnumerator DelayGetMoney(double i_bossMoney)
    {
        yield return new WaitWhile(() => m_isEranBossSOL);
        yield return new WaitForSeconds(1.5f);
        if (!NewAtvice.TeachTrophy[0].achieved)
            i_bossMoney += 5;

        // Amounts below 15 give one coin per whole unit, so 12.7 gives 12 coins. Larger amounts
        // give a count set by the level type: 40 with m_isType 0 gives 11, and with m_isType 2 it
        // gives 15.
        int _Qt = (i_bossMoney < 15) ? (int)i_bossMoney : 9 + 2 * (m_isType + 1); 
        SprayCGValue.instance.SetCoin(_Qt, i_bossMoney, WoolControl.Instance.m_Wools[Random.Range(0, WoolControl.Instance.m_Wools.Length)].transform.position);
    }

	/// <summary>
	/// Counts the boss timer down in 0.1 s ticks while m_isPlayBoss holds. On normal boss levels it
	/// fires scheduled attacks, and on time-out it ends the daily, weekly or activity, or normal
	/// boss fight.
	/// </summary>
	private IEnumerator BossTime()
	{
        // Attacks happen only outside daily and weekly or activity boss scenes, and only once
        // TeachTrophy[7] is collected.
        if (!m_DailyBossScene && !m_WeekOrActivityBossScene && NewAtvice.TeachTrophy[7].collected)
        {
            // The schedule depends on the last digit of the shown level number. For example,
            // NowLevel 13 is level 14, which gives case 4 and attacks at 10, 15, 20 and 25 s
            // elapsed. Cases 1 and 6 have no attacks.
            switch (((int)PXSave.instance.NowLevel + 1) % 10)
            {
                case 0://計時：5 10 15 20 25
                    // The trailing 999 lies beyond any real timer, so after the last real attack
                    // the index still points at a valid entry that never matches.
                    m_BossDelay = new float[] { 5, 10, 15, 20, 25, 999 };
                    m_isBossAttac = true;
                    break;
                case 1:
                    m_isBossAttac = false;
                    break;
                case 2://計時20,25,攻擊
                    m_BossDelay = new float[] { 20, 25, 999 };
                    m_isBossAttac = true;
                    break;
                case 3://計時15,20,25,攻擊
                    m_BossDelay = new float[] { 15, 20, 25, 999 };
                    m_isBossAttac = true;
                    break;
                case 4://計時時間10,15,20,25，攻擊
                    m_BossDelay = new float[] { 10, 15, 20, 25, 999 };
                    m_isBossAttac = true;
                    break;
                case 5://計時時間5,10,15,20,25，攻擊
                    m_BossDelay = new float[] { 5, 10, 15, 20, 25, 999 };
                    m_isBossAttac = true;
                    break;
                case 6:
                    m_isBossAttac = false;
                    break;
                case 7://計時20,25,攻擊
                    m_BossDelay = new float[] { 20, 25, 999 };
                    m_isBossAttac = true;
                    break;
                case 8://計時15,20,25,攻擊
                    m_BossDelay = new float[] { 15, 20, 25, 999 };
                    m_isBossAttac = true;
                    break;
                case 9://計時10,15,20,25，攻擊
                    m_BossDelay = new float[] { 10, 15, 20, 25, 999 };
                    m_isBossAttac = true;
                    break;
            }
        }
        else m_isBossAttac = false;

        // Each fight starts at a 5% hit chance, and every scheduled attack raises it by 5, whether
        // or not it hit.
        m_NowBakemono.m_BossAttackProbability = 5;

        // The list starts with the boss name, and KillPet appends the index of each pet killed in
        // this fight.
        if (m_PetDeathList == null) m_PetDeathList = new ArrayList();
        else m_PetDeathList.Clear();

        m_PetDeathList.Add(m_NowBakemono.name);

		m_Clontrol.m_BossTimeTxt.SetActive (true);
		// Stores the starting time, which the loop uses both for the fill ratio and for the
		// elapsed time.
		float _AllTime = m_BossTimeCount;
        
		while (m_isPlayBoss) {
			m_BossTimeCount -= 0.1f;
			m_Clontrol.m_BossTimeTxt.text = m_BossTimeCount.ToString ("#0.0");
			m_Clontrol.m_BossTimeBar.fillAmount = m_BossTimeCount / _AllTime;
            // Both sides step in tenths, and the rounding absorbs the float drift from repeated
            // 0.1 subtractions. With _AllTime 30, elapsed rounds to 10.0 after 100 ticks and
            // matches a 10 entry. No attack fires while the server time is before
            // m_CashSkillPetNotDeathOverTime.
            if (m_isBossAttac  && ElbeTix.GameServer.ServerTime > m_CashSkillPetNotDeathOverTime && System.Math.Round(_AllTime - m_BossTimeCount, 1) == m_BossDelay[m_BossAttackCount])
			{
                m_BossAttackCount++;
                int _Atk = Random.Range(0, 100);
                // The artifact lowers the chance by a percentage. A probability of 10 with
                // m_PetDeathPossibility 20 gives a threshold of 8, so 8 of the 100 rolls hit.
                if (_Atk < m_NowBakemono.m_BossAttackProbability * (1 - ArtifactForm.instance.m_PetDeathPossibility / 100f))
                {
                    if (m_PetCount > 0)
                    {
                        m_isKillPet = true;
                        int _count = 0;
                        for(int i = 0;i<m_Pet.Length;i++)
                        {
                            // Pets in state 3 or 0 are not counted; KillPet sets state 3 when a
                            // pet dies.
                            if (PetForm.GetPetState(i) != 3 && PetForm.GetPetState(i) != 0) _count++;
                        }

                        // KillPet runs in parallel, and the countdown keeps ticking while it does.
                        if (_count > 0) StartCoroutine(KillPet());
                    }
                }
                m_NowBakemono.m_BossAttackProbability += 5;
			}

			if (m_BossTimeCount <= 0)
			{
				m_isPlayBoss = false;
				m_TouchPanel.SetActive (false);
				m_Clontrol.m_BossBut.SetActive (false);
				m_Clontrol.m_BossTimeBar.fillAmount = 0;
				m_LevelSceneBG.m_LevelMassageTxt.text = "[FF0000]" + TextLocalization.Language.text("timeover") + "[-]";
				// Fades the time-over message in by deltaTime per fixed update until its alpha
				// reaches 1.
				float _color = Mathf.Min (m_LevelSceneBG.m_LevelMassageFrom.color.a + Time.deltaTime, 1);
				while (_color!=1)
				{
					_color = Mathf.Min (m_LevelSceneBG.m_LevelMassageFrom.color.a + Time.deltaTime, 1);
					m_LevelSceneBG.m_LevelMassageFrom.color = new Color (_color, _color, _color, _color);
					yield return new WaitForFixedUpdate ();
				}
				// On a daily boss, the level type goes back to 2 when level points are full and to
				// 0 otherwise, and the daily scene is left.
				if (m_DailyBossScene) {
					m_DailyBossScene = false;
					m_Clontrol.m_ExitDailyBut.SetActive (false);
					WoolControl.Set (1F);
					if (m_LevelPoint == m_LevelPointMax) {
						m_isType = 2;
					} else {
						m_isType = 0;
					}
					int _level = (int)PXSave.instance.NowLevel + 1;
					int _AZscenes = (int)PXSave.instance.NowLevel % 5;
					// Scene index is NowLevel / 5 mod 10; for example, NowLevel 57 gives 11 mod 10
					// = 1.
					int _scenes = (int)PXSave.instance.NowLevel / 5 % 10;
					StartCoroutine(ExitDailyBoss (_scenes));

				} else if (m_WeekOrActivityBossScene) {
					m_Clontrol.m_ExitWeekBut.SetActive (false);
                    m_WBKill = false;
                    m_WeekOrActivityBossScene = false;

					WoolControl.Set (1F);
                    Loading.WaitShow();
                    // On time-out, the weekly or activity boss sends a draw query with the CP
                    // spent from the matching UI, and OnKillWeekBoss handles the reply.
                    if (m_WeekOrActivity == 0)
                        GameServer.weeklyBossQuery(new WeeklyBossQuery(WeeklyBossAction.draw, "WBnull", m_WeekBossUI.m_UseCP), OnKillWeekBoss);
                    else
                        GameServer.weeklyBossQuery(new WeeklyBossQuery(WeeklyBossAction.draw, "WBnull", m_ActivityBossUI.m_UseCP), OnKillWeekBoss);
                }
                else {
					if (m_NewAttackSlideEffectMax > 0) {
						NewAttackSlideEffect _newAttackEffect1 = ObjectPool.instance.GetObj<NewAttackSlideEffect>("SlideAttack1") as NewAttackSlideEffect;
						_newAttackEffect1.Close();
						m_NewAttackSlideEffectMax = 0;
						m_NewAttackSlideShowTime = 0;
					}

                    // The sheep-boss fail story plays on levels that are multiples of 5, unless a
                    // pet has died (m_isDeathPet).
                    if (!m_isDeathPet && (PXSave.instance.NowLevel + 1) % 5 == 0) StoryControl.instance.SheepBossFail();

                    // Records the boss that survived before OverBoss runs.
                    m_NotKillBoss = m_NowBakemono;
					OverBoss ();
				}

				m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget> ().alpha = 0;
				while (_color!=0)
				{
					_color = Mathf.Max (m_LevelSceneBG.m_LevelMassageFrom.color.a - Time.deltaTime, 0);
					m_LevelSceneBG.m_LevelMassageFrom.color = new Color (_color, _color, _color, _color);
					yield return new WaitForFixedUpdate ();
				}
				// Leaves the loop so that the timer widgets below are hidden.
				break;
			}
			yield return new WaitForSeconds (0.1f);

		}
		m_Clontrol.m_BossTimeTxtObj.SetActive (false);
		m_Clontrol.m_BossTimeTxt.SetActive (false);
	}

	/// <summary>
	/// Picks a random pet, then walks forward with wraparound, at most once around, to the first
	/// pet whose state is not 3 or 0. With 4 pets, a start at 2, and pets 2 and 3 dead, it settles
	/// on 0.
	/// </summary>
	private IEnumerator KillPet()
	{
		m_petnumber = Random.Range (0, m_Pet.Length);
        int _petQ = m_Pet.Length;
        for (int i = 0; i < _petQ; i++)
        {
            if (PetForm.GetPetState(m_petnumber) == 3 || PetForm.GetPetState(m_petnumber) == 0)
            {
                m_petnumber++;
                if (m_petnumber == m_Pet.Length) m_petnumber = 0;
            }
            else break;
        }

		// Places the warning marker at the pet's position divided by the sheep camera's
		// orthographic size.
		m_LevelSceneBG.m_Warning.transform.position =  m_Pet [m_petnumber].transform.position / m_SheepCamera.orthographicSize;
		// Five toggles 0.1 s apart make the marker blink, and the line after them forces it off.
		for (int i = 0; i < 5; i++) {
			m_LevelSceneBG.m_Warning.SetActive (!m_LevelSceneBG.m_Warning.activeInHierarchy);
			yield return new WaitForSeconds (0.1f);
		}
		m_LevelSceneBG.m_Warning.SetActive (false);
		// Rechecks the pet's state, because it may have changed during the 0.5 s blink.
		if (m_isKillPet && PetForm.GetPetState(m_petnumber) != 3) {
			Color _a = Color.white;
            NguiUtil.SetColor(m_LevelSceneBG.m_Reflective, _a);
            // Flashes the overlay: each frame it moves 35% toward transparent until alpha rounds
            // to 0 (below 0.5), and then it is forced fully clear.
            while (Mathf.Round(_a.a) != 0) {
				_a = Color.Lerp (_a, new Color(0,0,0,0), 0.35f);
                NguiUtil.SetColor(m_LevelSceneBG.m_Reflective, _a);

                yield return new WaitForEndOfFrame ();
			}
            NguiUtil.SetColor(m_LevelSceneBG.m_Reflective, new Color(0,0,0,0));

            MasterAudio.PlaySoundAndForget ("PetDeath");
			m_Pet [m_petnumber].Death ();

			PXSave.instance.AllPetDeathCount++;
			m_isDeathPet = true;
            m_PetDeathList.Add(m_petnumber);
            // The revival delay is 900 s times (index + 1), cut by the artifact percentage. Index
            // 2 with m_PetDeathTime 10 gives 3 * 900 * 0.9 = 2430 s.
            double _all = (m_petnumber + 1) * 900 * (1 - ArtifactForm.instance.m_PetDeathTime / 100f);
			DateTime _RebornpetTime = GameServer.ServerTime.AddSeconds (_all);
			// Stored as a string; RebornPet parses it back with Convert.ToDateTime.
			PetForm.instance.m_RebornTime [m_petnumber] = _RebornpetTime.ToString ();
			PetForm.instance.m_State [m_petnumber] = 3;
			m_Clontrol.m_SummonPetField.m_Item [m_petnumber].SetItem(PetForm.GetLv (m_petnumber), PetForm.GetPetState (m_petnumber), PetForm.GetEvolution(m_petnumber));
			// Shows the clock time of revival until RebornPet overwrites it with the time left.
			m_Clontrol.m_SummonPetField.m_Item [m_petnumber].m_BtnText.text = _RebornpetTime.Hour + ":" + _RebornpetTime.Minute + ":" + _RebornpetTime.Second;
			GameServer.petQuery (new PetQuery (PetAction.liveDeadPet, PetForm.GetName (m_petnumber), PetStatus.dead, _RebornpetTime), OnPetRevival);
			// Each pet death starts its own RebornPet loop.
			StartCoroutine (RebornPet ());
            
        }
	}

	/// <summary>
	/// Once a second, updates the time left for every pet in state 3 and revives it when that time
	/// is due. It stops when no dead pets remain, cancelling all local notifications, or as soon as
	/// a weekly or activity boss scene is active.
	/// </summary>
	private IEnumerator RebornPet()
	{
		int _count = 0;
		while (true) {
			if (m_WeekOrActivityBossScene) {
				break;
			}
			for (int i = 0; i < m_Pet.Length; i++) {
				if (PetForm.GetPetState (i) == 3) {
					_count++;
					DateTime _reborntime = Convert.ToDateTime (PetForm.GetRebornTime (i));
					TimeSpan _all = _reborntime.Subtract (GameServer.ServerTime);
					m_Clontrol.m_SummonPetField.m_Item [i].m_BtnText.text = _all.Hours + ":" + _all.Minutes + ":" + _all.Seconds;
					m_Clontrol.m_SummonPetField.m_Item [i].SetItem (PetForm.GetLv (i), PetForm.GetPetState (i), PetForm.GetEvolution (i));
					// A pet revived in this pass is uncounted, so it does not keep the loop alive.
					if (_all.TotalMilliseconds <= 0) {
                        _count--;
                        // Reports the pet to the server as alive when GetLearningSkills returns 1,
                        // and as sleeping otherwise; the same value becomes the local state.
                        GameServer.petQuery(new PetQuery(PetAction.liveDeadPet, PetForm.GetName(i), (PetStatus)(m_Clontrol.m_SummonPetField.m_Item[i].GetLearningSkills(PetForm.GetLv(i)) == 1 ? PetStatus.alive : PetStatus.sleep), GameServer.ServerTime), OnPetRevival);
                        PetForm.instance.m_State[i] = m_Clontrol.m_SummonPetField.m_Item[i].GetLearningSkills(PetForm.GetLv(i));
                        m_Pet[i].OpenPet(4);
						m_Clontrol.m_SummonPetField.m_Item [i].SetItem (PetForm.GetLv (i), PetForm.GetPetState (i), PetForm.GetEvolution (i));
					}
                    // Yields one frame per dead pet, which spreads the work across frames.
                    yield return null;
				}
			}
			if (_count == 0) {
                SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
				break;
			}
			_count = 0;
            yield return new WaitForSeconds(1f);
        }
	}

    /// <summary>
    /// Server replies to pet queries are ignored.
    /// </summary>
    private void OnPetRevival(string err, string message)
    {
        return;
    }

    /// <summary>
    /// While m_isReward is set, waits 100 to 129 s and then shows either one flying reward or, when
    /// rewards are doubled, two rewards 2 s apart. After both are hidden it starts itself again.
    /// </summary>
    public IEnumerator FlyRewardShow()
    {
		if (!m_isReward)
			yield break;
		int _time = Random.Range (100, 130);
		yield return new WaitForSeconds (_time);
		// Rewards are doubled while the paid double-reward period lasts, or when the buff wins a
		// roll; a buff of 30 is a 30% chance, because only rolls 0 to 29 are below it.
		if (GameServer.ServerTime < m_DoubleRewardsOverTime || (HeroForm.instance.m_RewardServerBuff > 0 && HeroForm.instance.m_RewardServerBuff > Random.Range(0, 100))) {
            m_DoubleRewards = true;
			m_FlyReward [0].Show (2);
			yield return new WaitForSeconds (2);
			m_FlyReward [1].Show (2);
		} else {
            m_DoubleRewards = false;
			m_FlyReward [0].Show (1);
		}
		yield return new WaitWhile (() => m_FlyReward [0].m_Bakemono.activeInHierarchy || m_FlyReward [1].m_Bakemono.activeInHierarchy);
		StartCoroutine (FlyRewardShow ());
	}

    /// <summary>
    /// Reports every m_saveWaitTime seconds by starting a fresh copy of itself after each report.
    /// </summary>
    IEnumerator ServerSave()
    {
        yield return new WaitForSeconds(m_saveWaitTime);
        BeforeReportBattle();
        StartCoroutine(ServerSave());
    }

	/// <summary>
	/// Resets the run for reincarnation: level, level points, pet count, character level, pets,
	/// skills, attack damage 1, spend coin 5, and coins zeroed locally and on the server. It also
	/// increments ReincarnCount, saves, reports, and then animates the i_AF award.
	/// </summary>
	public void HeroReincarnGO(bool i_isRank,double i_AF)
	{
		GameServer.playerStats ["pstate"].AsDouble = m_isRank;
		m_ReturnRank = i_isRank;
		PXSave.instance.LastTransTime = GameServer.ServerTime;
        m_Clontrol.m_OfflineCoinBtn.SetActive(false);
		m_Clontrol.m_BossBut.SetActive (false);

        PXSave.instance.IsKillBoss = false;

        if (m_NewAttackTouchEffectMax > 0) {
			// Closes ten pooled effects of each touch-attack kind.
			for (int i = 0; i < 10; i++) {
				NewAttackTouchEffect _newAttackTouch1 = ObjectPool.instance.GetObj<NewAttackTouchEffect>("TouchAttack1") as NewAttackTouchEffect;
				NewAttackTouchEffect _newAttackTouch2 = ObjectPool.instance.GetObj<NewAttackTouchEffect>("TouchAttack2") as NewAttackTouchEffect;
				_newAttackTouch1.Close();
				_newAttackTouch2.Close();
			}
			m_NewAttackTouchEffectMax = 0;
		}

		if (m_NewAttackSlideEffectMax > 0) {
			NewAttackSlideEffect _newAttackEffect1 = ObjectPool.instance.GetObj<NewAttackSlideEffect>("SlideAttack1") as NewAttackSlideEffect;
			_newAttackEffect1.Close ();
			m_NewAttackSlideEffectMax = 0;
			m_NewAttackSlideShowTime = 0;
		}

		// Pauses the flying-reward loop until ReincarnAnimation sets this again.
		m_isReward = false;
		PXSave.instance.NowLevel = 0;
		m_LevelPoint = 0;
		m_PetCount = 0;
		HeroForm.instance.m_CharacterLV = 1;
		PetForm.ResetPet();
		HeroSkillForm.ResetSkill();
        HeroForm.instance.m_AttackDamage = 1;
        HeroForm.instance.m_SpendCoin = 5;
        PXSave.instance.ReincarnCount++;
        PXSave.instance.coin = 0;
        PXSave.pay(InGameCurrency.coin, 0);
		GameServer.statsQuery(new StatsQuery(StatsAction.set, "coin", 0), NowUpdateUI);
        PXSave.save(true);
        BeforeReportBattle();
        StartCoroutine(ReincarnAnimation(i_AF));
    }

	private IEnumerator ReincarnAnimation(double i_TotalAf)
	{
		// PetForm.ResetPet may finish later, so nothing is rebuilt until it does.
		yield return new WaitWhile(() => PetForm.m_isResetPet);
        
        Loading.Hide();

		m_TouchPanel.SetActive (false);
		if (m_NowBakemono != null) m_NowBakemono.Close ();
		m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget> ().alpha = 0;
		m_ReturnRank = false;
		yield return new WaitForSeconds (0.1f);
		int _Qf = 0;
        double _AllotAf = 0;
        for (int i = 0; i < m_Pet.Length; i++) {
			if (!m_Pet [i].m_isExpired)_Qf++;
		}
        // The number of shares is the lesser of the non-expired pets and the whole award, and each
        // share is rounded up. For example, 9 across 3 pets gives 3 each.
        _Qf = i_TotalAf < _Qf ? (int)i_TotalAf : _Qf;
        _AllotAf = System.Math.Ceiling(i_TotalAf / (double)_Qf);
		for (int i = 0; i < m_Pet.Length; i++) {
			// Every summon item except the first is closed.
			if (i >= 1)m_Clontrol.m_SummonPetField.m_Item[i].CloseUI();
			if (m_Pet [i].gameObject.activeInHierarchy) {
				m_Pet [i].Close ();
				if (!m_Pet [i].m_isExpired) {
					m_Pet [i].LevelUPEffect ();
                    MasterAudio.PlaySoundAndForget("RePetC");
                    if (i_TotalAf > 0)
                    {
                        if (_Qf > 0)
                        {
                            SprayCGValue.instance.SetTC(1, _AllotAf, m_Pet[i].transform.position / m_SheepCamera.orthographicSize);
                            i_TotalAf -= _AllotAf;
                        }
                        else
                        {
                            // With no shares left, the whole remainder goes out in one spray at
                            // Vector3.zero.
                            SprayCGValue.instance.SetTC(1, i_TotalAf, Vector3.zero);
                            i_TotalAf = 0;
                        }
                    }
					_Qf--;
					yield return new WaitForSeconds (0.25f);
				}
			}
		}
        // Any award still left after the pets goes out at the origin.
        if (i_TotalAf > 0) SprayCGValue.instance.SetTC(1, i_TotalAf, Vector3.zero);
        i_TotalAf = 0;
        yield return new WaitForSeconds (1f);
        MasterAudio.PlaySoundAndForget("Re");
        // Slides the top and bottom bars toward ±700, moving 20% of the gap each fixed update. The
        // loop ends as soon as either bar reaches its limit.
        float _TopY = Mathf.Min(m_Clontrol.m_TopUI.localPosition.y, 700);
        float _BotY = Mathf.Max(m_Clontrol.m_BotUI.localPosition.y, -700);
        while (Mathf.CeilToInt(_TopY) < 700 && Mathf.CeilToInt(_BotY) > -700) {
            _TopY = Mathf.Min(m_Clontrol.m_TopUI.localPosition.y, 700);
            _BotY = Mathf.Max(m_Clontrol.m_BotUI.localPosition.y, -700);

            m_Clontrol.m_TopUI.localPosition = Vector3.Lerp(new Vector3(0, _TopY, 0), new Vector3(0, 700, 0), 0.2f);
			m_Clontrol.m_BotUI.localPosition = Vector3.Lerp(new Vector3(0, _BotY, 0), new Vector3(0, -700, 0), 0.2f);
			yield return new WaitForFixedUpdate ();
		}
        yield return new WaitForSeconds (0.1f);
		// Eases the overlay alpha toward 1 before the reincarnation count message fades in.
		float _color = Mathf.Min (m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1);
		while (_color!=1)
		{
			_color = Mathf.Min (Mathf.Lerp(m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1, 0.1f), 1);
			m_LevelSceneBG.m_Reflective.color = new Color (_color, _color, _color, _color);
			yield return new WaitForFixedUpdate ();
		}
		m_LevelSceneBG.m_LevelMassageTxt.text = "[FF0000]"+TextLocalization.Language.text("cohtap023")+"[-] [AAAAAA]" + PXSave.instance.ReincarnCount+"[-]";
		float _color1 = Mathf.Min (m_LevelSceneBG.m_LevelMassageFrom.color.a + Time.deltaTime, 1);
		while (_color1!=1)
		{
			_color1 = Mathf.Min (m_LevelSceneBG.m_LevelMassageFrom.color.a + Time.deltaTime, 1);
			m_LevelSceneBG.m_LevelMassageFrom.color = new Color (_color1, _color1, _color1, _color1);
			yield return new WaitForFixedUpdate ();
		}
		// The level type is 2 only when level points have reached the maximum; those points are
		// clamped to the maximum.
		if (m_LevelPoint >= m_LevelPointMax) {
			m_isType = 2;
			m_LevelPoint = m_LevelPointMax;
		} else m_isType = 0;
        
		int _level = (int)PXSave.instance.NowLevel + 1;
		int _scenes = (int)PXSave.instance.NowLevel / 5 % 10;

		yield return new WaitForSeconds (.5f);
        PXSave.instance.coin = 0;
		PXSave.pay (InGameCurrency.coin, 0);
		GameServer.statsQuery(new StatsQuery(StatsAction.set,"coin" , 0), NowUpdateUI);
		m_BakemonoType = 0;
		
		m_LevelBakemono.BakamonoInit(_scenes, m_BakemonoType);

		// Boss levels read MINI BOSS, except levels that are multiples of 5, which read POWER
		// BOSS.
		if (m_isType != 2) {
			m_Clontrol.m_LevelPointLabel.text = m_LevelPoint + " / " + m_LevelPointMax;
			m_Clontrol.m_LevelLabel.text = ((int)PXSave.instance.NowLevel + 1).ToString ();
		} else if (m_isType == 2 && _level % 5 != 0) {
			m_Clontrol.m_LevelPointLabel.text = "BOSS";
			m_Clontrol.m_LevelLabel.text = "MINI";
		} else if (m_isType == 2 && _level % 5 == 0) {
			m_Clontrol.m_LevelPointLabel.text = "BOSS";
			m_Clontrol.m_LevelLabel.text = "POWER";
		}


		while (_color1!=0)
		{
			_color1 = Mathf.Max (m_LevelSceneBG.m_LevelMassageFrom.color.a - Time.deltaTime, 0);
			m_LevelSceneBG.m_LevelMassageFrom.color = new Color (_color1, _color1, _color1, _color1);
			yield return new WaitForFixedUpdate ();
		}
		// Fades the overlay back out after the message.
		while (_color!=0)
		{
			_color = Mathf.Max (m_LevelSceneBG.m_Reflective.color.a - Time.deltaTime, 0);
			m_LevelSceneBG.m_Reflective.color = new Color (_color, _color, _color, _color);
			yield return new WaitForFixedUpdate ();
		}

		for (int i = 0; i < m_Clontrol.m_HeroSkill.Length; i++) {
			m_Clontrol.m_HeroSkill [i].SetSkill (m_Character);
		}
		StartCoroutine (NextBakemono (m_isType));

        UpdateUI(null,null);

        // The rest offset of the bars depends on the screen ratio: 100 for NewMobile1, 80 for
        // NewMobile2, and 0 otherwise.
        Vector3 _Pos = Vector3.zero;
        if (m_Screen == ScreenRatio.NewMobile1)
            _Pos = new Vector3(0, 100f, 0);
        else if (m_Screen == ScreenRatio.NewMobile2)
            _Pos = new Vector3(0, 80f, 0);
        else _Pos = new Vector3(0, 0, 0); 
        _TopY = Mathf.Max((int)m_Clontrol.m_TopUI.localPosition.y, (int)_Pos.y);
        _BotY = Mathf.Min((int)m_Clontrol.m_BotUI.localPosition.y, -(int)_Pos.y);

        while (_TopY > _Pos.y && _BotY < -_Pos.y) {
            _TopY = Mathf.Max((int)m_Clontrol.m_TopUI.localPosition.y, (int)_Pos.y);
            _BotY = Mathf.Min((int)m_Clontrol.m_BotUI.localPosition.y, -(int)_Pos.y);
            
            m_Clontrol.m_TopUI.localPosition = Vector3.Lerp(new Vector3(0, _TopY, 0), new Vector3(0, _Pos.y, 0), 0.2f);
            m_Clontrol.m_BotUI.localPosition = Vector3.Lerp(new Vector3(0, _BotY, 0), new Vector3(0, -_Pos.y, 0), 0.2f);
            yield return new WaitForFixedUpdate();
        }

        // Rewards resume only after the bars are back in place.
        m_isReward = true;
		StartCoroutine (FlyRewardShow ());

		// From the second reincarnation on, unlocks the hero sheep once, waits for its story to
		// end, and then runs teach step 9.
		if (PXSave.instance.ReincarnCount >= 2 && !StoryControl.m_heroSheep) {
			m_LevelSceneBG.m_NowBGT.CreateHeroSheep ();
			StoryControl.instance.UnlockedHeroSheep ();
    		yield return new WaitWhile (() => StoryControl.GetIsPlayStory);
			if(!StoryControl.m_heroSheep)StoryControl.m_heroSheep = true;
			TeachTask.instance.Step9 ();
		}
	}

	//獸靈攻擊力
	private IEnumerator DpsUpdate ()
	{
		// Zeroes m_Dps once a second, so any value added to it between resets covers at most one
		// second.
		while(true) {
			m_Dps = 0;
			yield return new WaitForSeconds(1);
		}
	}

    /// <summary>
    /// Returns early only when the touch panel is inactive and no monster is present. A click first
    /// raycasts the sheep camera, over 1000 units, for a TonTon collider; failing that, it raycasts
    /// the main camera over 100 units.
    /// </summary>
    void MouseInput()
    {
        if (!m_TouchPanel.activeInHierarchy && m_NowBakemono == null)
            return;

        var _Camera = Camera.main.ScreenPointToRay(Input.mousePosition);
        var _SheepCam = m_SheepCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit _hit;
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(_SheepCam, out _hit, 1000))
            {
                if (_hit.collider.name == "TonTon" || _hit.collider.name == "TonTon(Clone)")
                {
                    TouchDamage(_hit.collider.name, false);
                    return;
                }
            }
            if (Physics.Raycast(_Camera, out _hit, 100))
                TouchDamage(_hit.collider.name, false);
        }
        else if (Input.GetMouseButton(0) && GameServer.ServerTime < m_CashSkillTouchOverTime)
        {
            // Holding fires only while the server time is before m_CashSkillTouchOverTime, and at
            // most about once per 0.03 s of frame time. At 60 fps, with a deltaTime near 0.0167,
            // it fires on every third frame.
            if (m_TouchTime >= 0.03)
                m_TouchTime = 0;
            else
            {
                m_TouchTime += Time.deltaTime;
                return;
            }
            if (Physics.Raycast(_SheepCam, out _hit, 1000))
            {
                if (_hit.collider.name == "TonTon" || _hit.collider.name == "TonTon(Clone)")
                {
                    TouchDamage(_hit.collider.name, false);
                    return;
                }
            }
            if (Physics.Raycast(_Camera, out _hit, 100))
                TouchDamage(_hit.collider.name, false);
        }

    }

    /// <summary>
    /// Handles the same input as MouseInput for the first touch only: Began counts as a click, and
    /// Moved or Stationary count as a hold. It shares m_TouchTime for the throttle.
    /// </summary>
    void MobileInput()
    {
        if (!m_TouchPanel.activeInHierarchy && m_NowBakemono == null)
            return;
        if (Input.touchCount <= 0)
            return;




        if (Input.touchCount > 0)
        {
            var _Camera = Camera.main.ScreenPointToRay(Input.touches[0].position);
			var _SheepCam = m_SheepCamera.ScreenPointToRay(Input.touches[0].position);
			RaycastHit _hit;

			if (Input.touches[0].phase == TouchPhase.Began)
			{
				if (Physics.Raycast(_SheepCam, out _hit, 1000))
				{
					if (_hit.collider.name == "TonTon" || _hit.collider.name == "TonTon(Clone)")
					{
						TouchDamage(_hit.collider.name, false);
						return;
					}
				}
				if (Physics.Raycast(_Camera, out _hit, 100))
					TouchDamage(_hit.collider.name, false);
			}
			else if (Input.touches[0].phase == TouchPhase.Moved || Input.touches[0].phase == TouchPhase.Stationary)
			{
                if(GameServer.ServerTime < m_CashSkillTouchOverTime)
                {
                    if (m_TouchTime >= .03)
                        m_TouchTime = 0;
                    else
                    {
                        m_TouchTime += Time.deltaTime;
                        return;
                    }
                    if (Physics.Raycast(_SheepCam, out _hit, 1000))
                    {
                        if (_hit.collider.name == "TonTon" || _hit.collider.name == "TonTon(Clone)")
                        {
                            TouchDamage(_hit.collider.name,false);
                            return;
                        }
                    }
                    if (Physics.Raycast(_Camera, out _hit, 100))
						TouchDamage(_hit.collider.name ,false);
                }
			
			}
        }

    }
}
