/*
 * Picks, prices and walks in each new monster, and settles what happens when one dies, from shared
 * fields on this component. NextBakemono waits until m_isEranBossSOL is false, chooses the
 * monster, then sets its HP and coin reward from level-based exponential formulas. Those formulas
 * use multipliers read from localization text, and the monster then moves in along one of two
 * spawn paths while it and its HP bar fade in. BakemonoisDeath takes an HP value and, once it
 * floors to zero, pays coins, may request a reward item from the server and updates the kill
 * counters. It then continues into the daily, weekly/activity or normal level flow. Every call
 * that gets past its reentry guard also refreshes the HP text, the HP bar and, unless
 * m_isCashSkill1 is set, the wool gauge, using m_AllBossHP.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElbeTix;
using DarkTonic.MasterAudio;
using GameSecurity;
using SystemSettings;

public partial class PxTapGameControl : MonoBehaviour {
    /// <summary>
    /// Coroutine that stages the next monster, where i_type 2 means a boss spawn with extra HP and
    /// a boss timer. Touch input stays off for the whole sequence and comes back at the end only
    /// when m_isEditEM is false.
    /// </summary>
    IEnumerator NextBakemono(int i_type) {
        m_TouchPanel.SetActive(false);
        // BakemonoisDeath sets m_isEranBossSOL just before its item query, so this waits until
        // that flag is cleared before spawning.
        yield return new WaitWhile(() => m_isEranBossSOL);
        if (m_isDeathPet) {
            StoryControl.instance.SheepKillPet(m_PetDeathList);
            MasterAudio.PlaySoundAndForget("ShowPetDeathUI");
            m_Clontrol.m_PetDeathPanel.OpenUI(m_PetDeathList.Count, m_PetDeathList);
        }
        // Cleared whether or not the panel was shown, so a pet-death panel opens at most once per
        // spawn.
        m_isDeathPet = false;
        yield return new WaitForSeconds(1f);
        // The warning plays only when m_isType is 2 and the coming level (NowLevel + 1) is a
        // multiple of 5. For example, NowLevel 9 gives 10 % 5 == 0, so the warning effect shows
        // and there is an extra one-second pause. All other cases wait only one frame. The check
        // uses m_isType, not i_type.
        if (m_isType != 2) {
            yield return new WaitForEndOfFrame();
        } else if (m_isType == 2 && ((int)PXSave.instance.NowLevel + 1) % 5 != 0) {
            yield return new WaitForEndOfFrame();
        } else if (m_isType == 2 && ((int)PXSave.instance.NowLevel + 1) % 5 == 0) {
            MasterAudio.PlaySoundAndForget("Warning");
            GFX _warningEffect = ObjectPool.instance.GetObj<GFX>("Warning");
            if (_warningEffect != null) {
                _warningEffect.Setup(Vector3.zero);
            }
            yield return new WaitForSeconds(1f);
        }
        // Sets the wool gauge to 1 before the new monster. BakemonoisDeath later drives the same
        // gauge from the remaining-HP ratio.
        WoolControl.Set(1f);
        // 重新指定怪物
        // 設施還原blood
        if (m_isReturnBoss && m_NotKillBoss != null) {
            // A stored unkilled boss is reused when m_isReturnBoss is set. Otherwise a money
            // monster can appear with a percent chance of m_MoneyBossShow scaled by (1 +
            // m_MoneyShow / 100), but only when i_type is not 2 and NowLevel is above 10.
            m_NowBakemono = m_NotKillBoss;
        } else if (UnityEngine.Random.Range(0, 100) < m_MoneyBossShow * (1 + ArtifactForm.instance.m_MoneyShow / 100) && i_type != 2 && (int)PXSave.instance.NowLevel > 10) {
            // Only this branch changes m_isType, which later selects the money-monster reward
            // formula.
            m_isType = 1;
            m_NowBakemono = m_LevelBakemono.m_MoneyBoss;
        } else {
            m_NowBakemono = m_LevelBakemono.SetBakemono();
        }
        // 重新設定怪物血量
        m_Clontrol.m_BakemonoName.text = TextLocalization.Language.text(m_NowBakemono.name);
        // A missing localization entry comes back as the key itself, so each multiplier falls back
        // to 1. A present but non-numeric entry makes double.Parse throw and stops the coroutine.
        if (TextLocalization.Language.text("MonsterHpX") != "MonsterHpX") {
            m_BakemonoHpX = double.Parse(TextLocalization.Language.text("MonsterHpX"));
        } else {
            m_BakemonoHpX = 1;
        }
        if (TextLocalization.Language.text("MonsterHpY") != "MonsterHpY") {
            m_BakemonoHpY = double.Parse(TextLocalization.Language.text("MonsterHpY"));
        } else {
            m_BakemonoHpY = 1;
        }
        if (TextLocalization.Language.text("MonsterHpZ") != "MonsterHpZ") {
            m_BakemonoHpZ = double.Parse(TextLocalization.Language.text("MonsterHpZ"));
        } else {
            m_BakemonoHpZ = 1;
        }
        // HP = 18.5 * X * (1.57 * Y)^min(L, 156) * (1.17 * Z)^max(0, L - 156), where L = NowLevel
        // + 1. Growth per level drops from 1.57 to 1.17 after level 156. For example, NowLevel 0
        // with all multipliers at 1 gives 18.5 * 1.57 = 29.045.
        m_BossHP = 18.5 * (double)m_BakemonoHpX * Math.Pow(1.57 * (double)m_BakemonoHpY, Mathf.Min((int)PXSave.instance.NowLevel + 1, 156)) * Math.Pow(1.17 * (double)m_BakemonoHpZ, Mathf.Max(0, (int)PXSave.instance.NowLevel + 1 - 156));
        // Boss HP is scaled by the last digit of L in a five-step cycle: digits 1 and 6 give 2x, 2
        // and 7 give 4x, 3 and 8 give 6x, 4 and 9 give 7x, and 5 and 0 give 10x. Each case is then
        // reduced by m_BossHP_SD percent. For example, L = 15 gives ten times the base HP.
        if (i_type == 2) {
            switch (((int)PXSave.instance.NowLevel + 1) % 10) {
                case 0:
                    m_BossHP = m_BossHP * 10 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case 1:
                    m_BossHP = m_BossHP * 2 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case 2:
                    m_BossHP = m_BossHP * 4 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case 3:
                    m_BossHP = m_BossHP * 6 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case 4:
                    m_BossHP = m_BossHP * 7 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case 5:
                    m_BossHP = m_BossHP * 10 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case 6:
                    m_BossHP = m_BossHP * 2 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case 7:
                    m_BossHP = m_BossHP * 4 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case 8:
                    m_BossHP = m_BossHP * 6 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
                case 9:
                    m_BossHP = m_BossHP * 7 * (1 - ArtifactForm.instance.m_BossHP_SD / 100);
                    break;
            }
        }
        // Keeps the full starting HP, which BakemonoisDeath divides by for the HP bar and wool
        // gauge.
        m_AllBossHP = m_BossHP;
        // The money multipliers use the same localization fallback to 1 as the HP ones.
        if (TextLocalization.Language.text("MonsterMyX") != "MonsterMyX") {
            m_BakemonoMyX = double.Parse(TextLocalization.Language.text("MonsterMyX"));
        } else {
            m_BakemonoMyX = 1;
        }
        if (TextLocalization.Language.text("MonsterMyY") != "MonsterMyY") {
            m_BakemonoMyY = double.Parse(TextLocalization.Language.text("MonsterMyY"));
        } else {
            m_BakemonoMyY = 1;
        }
        if (TextLocalization.Language.text("MonsterMyZ") != "MonsterMyZ") {
            m_BakemonoMyZ = double.Parse(TextLocalization.Language.text("MonsterMyZ"));
        } else {
            m_BakemonoMyZ = 1;
        }
        // The coin base uses the same curve as HP but its own multipliers.
        double _bossMoney = 18.5 * (double)m_BakemonoMyX * Math.Pow(1.57 * (double)m_BakemonoMyY, Mathf.Min((int)PXSave.instance.NowLevel + 1, 156)) * Math.Pow(1.17 * (double)m_BakemonoMyZ, Mathf.Max(0, (int)PXSave.instance.NowLevel + 1 - 156));
        // The reward formula is chosen by m_isType, not i_type. Each formula is ceil(base * (0.02
        // + 0.00045 * min(L, 150))) times (1 + summed bonus percents / 100). The rate runs from
        // 0.02045 at L = 1 up to 0.0875 from L = 150 on.
        switch (m_isType) {
            case 0:
                // Random.Range with ints excludes the maximum, so the roll is 10..10000, and
                // integer division maps it to 0..100. For example, a roll of 5050 becomes 50,
                // which triggers the tenfold reward when m_AF10Coin_Ordinary is at least 50.
                if (UnityEngine.Random.Range(10, 10001) / 100 <= ArtifactForm.instance.m_AF10Coin_Ordinary) {
                    m_BossMoney = Math.Ceiling(_bossMoney * 10 * (0.02 + 0.00045 * Mathf.Min((int)PXSave.instance.NowLevel + 1, 150))) * (1 + (ArtifactForm.instance.m_AFAddCoin_Off + ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Ordinary + (float)EquipmentForm.GetAddCoin() + (float)SoulEquipmentForm.GetAddCoin() + (double)HeroForm.instance.m_AddCoinServerBuff) / 100);
                } else {
                    m_BossMoney = Math.Ceiling(_bossMoney * (0.02 + 0.00045 * Mathf.Min((int)PXSave.instance.NowLevel + 1, 150))) * (1 + (ArtifactForm.instance.m_AFAddCoin_Off + ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Ordinary + (float)EquipmentForm.GetAddCoin() + (float)SoulEquipmentForm.GetAddCoin() + (double)HeroForm.instance.m_AddCoinServerBuff) / 100);
                }
                break;
            case 1:
                // A money monster always gets the tenfold base, plus pet and equipment money
                // bonuses that the other types do not add.
                m_BossMoney = Math.Ceiling(_bossMoney * 10 * (0.02 + 0.00045 * Mathf.Min((int)PXSave.instance.NowLevel + 1, 150))) * (1 + (ArtifactForm.instance.m_AFAddCoin_Off + ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Money + PetForm.GetPetSkillMoneyCoin() + (float)EquipmentForm.GetAddCoin() + (float)SoulEquipmentForm.GetAddCoin() + (float)EquipmentForm.GetMoneyCoin() + (float)SoulEquipmentForm.GetMoneyCoin() + (double)HeroForm.instance.m_AddCoinServerBuff) / 100);
                break;
            case 2:
                // A boss adds the boss coin bonus and has no tenfold roll.
                m_BossMoney = Math.Ceiling(_bossMoney * (0.02 + 0.00045 * Mathf.Min((int)PXSave.instance.NowLevel + 1, 150))) * (1 + (ArtifactForm.instance.m_AFAddCoin_Off + ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Boss + (float)EquipmentForm.GetAddCoin() + (float)SoulEquipmentForm.GetAddCoin() + (double)HeroForm.instance.m_AddCoinServerBuff) / 100);
                break;
        }
        // The last multiplier comes from other-skill slot 0 and applies to every type.
        m_BossMoney = m_BossMoney * OtherSkillForm.GetSkillUtility(0);
        m_NowBakemono.SetData(i_type, m_BossHP, m_BossMoney);
        m_Clontrol.m_BakemonoHP.text = ACValue.instance.SetString(m_BossHP) + " HP";
        m_Clontrol.m_BakemonoHPBar.fillAmount = 1;
        // Picks spawn point 0 or 1. Path 1 starts mirrored on x and takes a detour through a
        // midpoint.
        int _path = UnityEngine.Random.Range(0, 2);
        // The monster starts fully transparent and fades in by the distance it has travelled.
        m_NowBakemono.SetSheepAlphaCurve(0f);
        m_NowBakemono.transform.position = m_BossBirthPos[_path].transform.position;
        if (_path == 0) {
            m_NowBakemono.transform.localScale = Vector3.one;
        } else {
            m_NowBakemono.transform.localScale = new Vector3(-1f, 1, 1);
        }
        m_NowBakemono.Open();
        float _X = m_BossBirthPos[_path].transform.position.x;
        float _Y = m_BossBirthPos[_path].transform.position.y;
        yield return new WaitForSeconds(0.1f);
        // The HP bar is hidden and then faded in by m_HpbarAlphaCurve as the monster approaches.
        m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget>().alpha = 0;
        m_NowBakemono.SetAnim(Bakemono.SheepState.Run);
        if (_path == 0) {
            // Path 0 moves up to 0.2 units per fixed step toward m_FixedPos. The Max clamps stop X
            // and Y from passing it, and the loop ends once X is within 0.1 of the target or Y
            // reaches it. The HP bar follows 1.7 units below the monster, scaled by the camera's
            // orthographic size.
            while (_X > (m_NowBakemono.m_FixedPos.x + 0.1f) && _Y > m_NowBakemono.m_FixedPos.y && m_NowBakemono != null) {
                _X = Mathf.Max(m_NowBakemono.transform.localPosition.x, m_NowBakemono.m_FixedPos.x);
                _Y = Mathf.Max(m_NowBakemono.transform.localPosition.y, m_NowBakemono.m_FixedPos.y);
                m_Clontrol.m_BakemonoHPUI.transform.position = new Vector3(m_NowBakemono.transform.position.x, m_NowBakemono.transform.position.y - 1.7f, m_NowBakemono.transform.position.z) / m_SheepCamera.orthographicSize;
                m_Clontrol.m_BakemonoHPUI.transform.localScale = Vector3.one * HpBarZoom.Normal;
                // The fade value is 1 minus the remaining distance divided by the full
                // spawn-to-target distance. It is 0 at spawn and 1 on arrival.
                m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget>().alpha = m_HpbarAlphaCurve.Evaluate(1f - Vector3.Distance(m_NowBakemono.transform.localPosition, m_NowBakemono.m_FixedPos) / Vector3.Distance(m_BossBirthPos[_path].transform.position, m_NowBakemono.m_FixedPos));
                m_NowBakemono.SetSheepAlphaCurve(1f - Vector3.Distance(m_NowBakemono.transform.localPosition, m_NowBakemono.m_FixedPos) / Vector3.Distance(m_BossBirthPos[_path].transform.position, m_NowBakemono.m_FixedPos));
                m_NowBakemono.transform.localPosition = Vector3.MoveTowards(new Vector3(_X, _Y), m_NowBakemono.m_FixedPos, 0.2f);
                yield return new WaitForFixedUpdate();
            }
        } else {
            // On path 1 the monster first runs to (0, 8.5), clamped with Min on x because it comes
            // from the left.
            Vector3 _midVector3 = new Vector3(0, 8.5f, 0);
            while (_X < (_midVector3.x + 0.1f) && _Y > _midVector3.y && m_NowBakemono != null) {
                _X = Mathf.Min(m_NowBakemono.transform.localPosition.x, _midVector3.x);
                _Y = Mathf.Max(m_NowBakemono.transform.localPosition.y, _midVector3.y);
                m_NowBakemono.SetSheepAlphaCurve(1f - Vector3.Distance(m_NowBakemono.transform.localPosition, m_NowBakemono.m_FixedPos) / Vector3.Distance(m_BossBirthPos[_path].transform.position, m_NowBakemono.m_FixedPos));
                m_NowBakemono.transform.localPosition = Vector3.MoveTowards(new Vector3(_X, _Y), _midVector3, 0.2f);
                yield return new WaitForFixedUpdate();
            }
            // Starts the second leg from the midpoint. The scale is reset so the monster faces the
            // same way as on path 0.
            _X = _midVector3.x;
            _Y = _midVector3.y;
            m_NowBakemono.transform.localScale = Vector3.one;
            while (_X < (m_NowBakemono.m_FixedPos.x + 0.1f) && _Y > m_NowBakemono.m_FixedPos.y && m_NowBakemono != null) {
                _X = Mathf.Max(m_NowBakemono.transform.localPosition.x, m_NowBakemono.m_FixedPos.x);
                _Y = Mathf.Max(m_NowBakemono.transform.localPosition.y, m_NowBakemono.m_FixedPos.y);
                m_Clontrol.m_BakemonoHPUI.transform.position = new Vector3(m_NowBakemono.transform.position.x, m_NowBakemono.transform.position.y - 1.7f, m_NowBakemono.transform.position.z) / m_SheepCamera.orthographicSize;
                m_Clontrol.m_BakemonoHPUI.transform.localScale = Vector3.one * HpBarZoom.Normal;

                // On this leg the bar's fade is measured against the midpoint-to-target distance,
                // not the spawn distance.
                m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget>().alpha = m_HpbarAlphaCurve.Evaluate(1f - Vector3.Distance(m_NowBakemono.transform.localPosition, m_NowBakemono.m_FixedPos) / Vector3.Distance(_midVector3, m_NowBakemono.m_FixedPos));
                m_NowBakemono.transform.localPosition = Vector3.MoveTowards(new Vector3(_X, _Y), m_NowBakemono.m_FixedPos, 0.2f);
                yield return new WaitForFixedUpdate();
            }
        }
        // Snaps the HP bar under the final position and makes it fully visible, whatever fraction
        // the loop last reached.
        m_Clontrol.m_BakemonoHPUI.transform.position = new Vector3(m_NowBakemono.transform.position.x, m_NowBakemono.transform.position.y - 1.7f, m_NowBakemono.transform.position.z) / m_SheepCamera.orthographicSize;
        m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget>().alpha = 1;
        m_Clontrol.m_BossTimeTxtObj.SetActive(false);
        m_NowBakemono.Kanryou();
        // For a boss, the button becomes Exit, the timer is set to 30 seconds lengthened by
        // m_BossTime_AD percent, and BossTime starts counting. For other spawns the Boss button
        // appears only when PXSave reports IsKillBoss.
        if (i_type == 2) {
            MasterAudio.PlaySoundAndForget("BossShow");
            m_isPlayBoss = true;
            m_Clontrol.m_BossButtxt.text = "Exit";
            m_Clontrol.m_BossBut.SetActive(true);
            m_BossTimeCount = 30f * (1 + ArtifactForm.instance.m_BossTime_AD / 100);
            m_Clontrol.m_BossTimeTxtObj.SetActive(true);
            m_Clontrol.m_BossTimeBar.fillAmount = 1;
            m_BossAttackCount = 0;
            // 重新設定boss
            m_NewAttackSlideShowTime = 0;
            StartCoroutine(BossTime());
        } else if (i_type != 2 && PXSave.instance.IsKillBoss) {
            m_Clontrol.m_BossButtxt.text = "Boss";
            m_Clontrol.m_BossBut.SetActive(true);
        }
        m_Clontrol.m_EnterDailyBut.SetActive(m_DailyBossUI.CheckIsDailyBoss());
        if (!m_isEditEM) {
            m_TouchPanel.SetActive(true);
        }
        // BakemonoisDeath sets this on a normal-level kill, and it is cleared once the next
        // monster is in place.
        m_FastLevel = false;
    }
    // 晃動
    public void Wobble() {
        // Shake level 0 disables shaking and level 2 gives the stronger, faster shake. Any other
        // value gives the weak one.
        if (SettingData.instance.shake == 0) { return; }
        var _strength = SettingData.instance.shake == 2 ? new Vector3(0, 0.15f, 0) : new Vector3(0, 0.05f, 0);
        var _velocity = SettingData.instance.shake == 2 ? new Vector3(10, -8, 0) : new Vector3(5, -4, 0);
        CameraShake.shake(_strength, _velocity);
    }
    /// <summary>
    /// Handles a new HP value for the current monster, guarded against reentry by
    /// BakemonoisDeathRepeat. HP is floored first, so 0.7 already counts as dead.
    /// </summary>
    public void BakemonoisDeath(double i_BossHP) {
        if (BakemonoisDeathRepeat) {
            return;
        }
        BakemonoisDeathRepeat = true;
        if (System.Math.Floor(i_BossHP) <= 0) {
            // Ends the boss fight state and empties the timer bar.
            m_isPlayBoss = false;
            m_Clontrol.m_BossTimeBar.fillAmount = 0;
            StopCoroutine(BossTime());
            // Coins and item rolls are paid only in the normal level flow, not in daily, weekly or
            // activity boss scenes.
            if (!m_DailyBossScene && !m_WeekOrActivityBossScene) {
                StartCoroutine(DelayGetMoney(m_BossMoney));
                // Fires for a boss when NowLevel ends in 9 (19, 29, 39…) and the coming level has
                // reached the unlock level of hero skill 6.
                if ((int)PXSave.instance.NowLevel + 1 >= HeroSkillForm.GetUnlockLevel(6) && ((int)PXSave.instance.NowLevel - 19) % 10 == 0 && m_NowBakemono.m_isBoss) {
                    SprayCGValue.instance.SetTC(1, 1, WoolControl.Posinion);
                }
                // Roll 0..9999 checked against a chance out of 10000, so the default first-tier
                // 2500 means 25%.
                int _SOLReward = UnityEngine.Random.Range(0, 10000);
                // Each tier has a NowLevel window [Start, End) and a chance, each overridable by
                // localization text. The default windows are 49–249, 249–499, 499–999, 999–1499,
                // 1499–2499 and 2499–3499. The default chances are 2500, 625, 156, 39, 10 and 2.
                int _Start1 = TextLocalization.Language.text("LevelSolNStart") != "LevelSolNStart" ? int.Parse(TextLocalization.Language.text("LevelSolNStart")) : 49;
                int _Start2 = TextLocalization.Language.text("LevelSolRStart") != "LevelSolRStart" ? int.Parse(TextLocalization.Language.text("LevelSolRStart")) : 249;
                int _Start3 = TextLocalization.Language.text("LevelSolSRStart") != "LevelSolSRStart" ? int.Parse(TextLocalization.Language.text("LevelSolSRStart")) : 499;
                int _Start4 = TextLocalization.Language.text("LevelSolSSRStart") != "LevelSolSSRStart" ? int.Parse(TextLocalization.Language.text("LevelSolSSRStart")) : 999;
                int _Start5 = TextLocalization.Language.text("LevelSolURStart") != "LevelSolURStart" ? int.Parse(TextLocalization.Language.text("LevelSolURStart")) : 1499;
                int _Start6 = TextLocalization.Language.text("LevelSolLGStart") != "LevelSolLGStart" ? int.Parse(TextLocalization.Language.text("LevelSolLGStart")) : 2499;
                int _End1 = TextLocalization.Language.text("LevelSolNEnd") != "LevelSolNEnd" ? int.Parse(TextLocalization.Language.text("LevelSolNEnd")) : 249;
                int _End2 = TextLocalization.Language.text("LevelSolREnd") != "LevelSolREnd" ? int.Parse(TextLocalization.Language.text("LevelSolREnd")) : 499;
                int _End3 = TextLocalization.Language.text("LevelSolSREnd") != "LevelSolSREnd" ? int.Parse(TextLocalization.Language.text("LevelSolSREnd")) : 999;
                int _End4 = TextLocalization.Language.text("LevelSolSSREnd") != "LevelSolSSREnd" ? int.Parse(TextLocalization.Language.text("LevelSolSSREnd")) : 1499;
                int _End5 = TextLocalization.Language.text("LevelSolUREnd") != "LevelSolUREnd" ? int.Parse(TextLocalization.Language.text("LevelSolUREnd")) : 2499;
                int _End6 = TextLocalization.Language.text("LevelSolLGEnd") != "LevelSolLGEnd" ? int.Parse(TextLocalization.Language.text("LevelSolLGEnd")) : 3499;
                int _Chance1 = TextLocalization.Language.text("LevelSolNChance") != "LevelSolNChance" ? int.Parse(TextLocalization.Language.text("LevelSolNChance")) : 2500;
                int _Chance2 = TextLocalization.Language.text("LevelSolRChance") != "LevelSolRChance" ? int.Parse(TextLocalization.Language.text("LevelSolRChance")) : 625;
                int _Chance3 = TextLocalization.Language.text("LevelSolSRChance") != "LevelSolSRChance" ? int.Parse(TextLocalization.Language.text("LevelSolSRChance")) : 156;
                int _Chance4 = TextLocalization.Language.text("LevelSolSSRChance") != "LevelSolSSRChance" ? int.Parse(TextLocalization.Language.text("LevelSolSSRChance")) : 39;
                int _Chance5 = TextLocalization.Language.text("LevelSolURChance") != "LevelSolURChance" ? int.Parse(TextLocalization.Language.text("LevelSolURChance")) : 10;
                int _Chance6 = TextLocalization.Language.text("LevelSolLGChance") != "LevelSolLGChance" ? int.Parse(TextLocalization.Language.text("LevelSolLGChance")) : 2;
                // The item name comes from the monster name with SP replaced by SOL and Unity's
                // (Clone) suffix removed, and the tier digit is appended below. For example,
                // NowLevel 300 with a roll of 400 lands in tier 2 and appends 2.
                string _SOL = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty);
                // The first tier whose window and chance both match wins. With the default
                // windows, at most one tier can match a given level.
                if (m_NowBakemono.m_isBoss && (int)PXSave.instance.NowLevel >= _Start1 && (int)PXSave.instance.NowLevel < _End1 && _SOLReward < _Chance1) {
                    // Set before the server call so that NextBakemono holds the next spawn until
                    // this is cleared.
                    m_isEranBossSOL = true;
                    _SOL = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "1";
                    GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SOL, 1), OnEranBossSol);
                } else if (m_NowBakemono.m_isBoss && (int)PXSave.instance.NowLevel >= _Start2 && (int)PXSave.instance.NowLevel < _End2 && _SOLReward < _Chance2) {
                    m_isEranBossSOL = true;
                    _SOL = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "2";
                    GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SOL, 1), OnEranBossSol);
                } else if (m_NowBakemono.m_isBoss && (int)PXSave.instance.NowLevel >= _Start3 && (int)PXSave.instance.NowLevel < _End3 && _SOLReward < _Chance3) {
                    m_isEranBossSOL = true;
                    _SOL = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "3";
                    GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SOL, 1), OnEranBossSol);
                } else if (m_NowBakemono.m_isBoss && (int)PXSave.instance.NowLevel >= _Start4 && (int)PXSave.instance.NowLevel < _End4 && _SOLReward < _Chance4) {
                    m_isEranBossSOL = true;
                    _SOL = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "4";
                    GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SOL, 1), OnEranBossSol);
                } else if (m_NowBakemono.m_isBoss && (int)PXSave.instance.NowLevel >= _Start5 && (int)PXSave.instance.NowLevel < _End5 && _SOLReward < _Chance5) {
                    m_isEranBossSOL = true;
                    _SOL = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "5";
                    GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SOL, 1), OnEranBossSol);
                } else if (m_NowBakemono.m_isBoss && (int)PXSave.instance.NowLevel >= _Start6 && (int)PXSave.instance.NowLevel < _End6 && _SOLReward < _Chance6) {
                    m_isEranBossSOL = true;
                    _SOL = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "6";
                    GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SOL, 1), OnEranBossSol);
                }
            }
            // 記錄死亡次數
            if (m_isType == 0 && !m_NowBakemono.m_isMoneybakemono) {
                PXSave.instance.KillBakemonoCount++;
                PXSave.instance.Daily_KillBakemonoCount++;
            } else if (m_isType == 1 && m_NowBakemono.m_isMoneybakemono) {
                PXSave.instance.KillMoneyBakemonoCount++;
                PXSave.instance.Daily_KillMoneyBakemonoCount++;
                PXSave.instance.KillBakemonoCount++;
                PXSave.instance.Daily_KillBakemonoCount++;
            } else if (m_isType == 2 && m_NowBakemono.m_isBoss) {
                PXSave.instance.KillBossCount++;
                PXSave.instance.Daily_KillBossCount++;
            }
            if (m_DailyBossScene) {
                m_DailyBossScene = false;
                m_TouchPanel.SetActive(false);
                m_Clontrol.m_ExitDailyBut.SetActive(false);
                PXSave.instance.DailyBoss++;
                m_DailyBossUpdate = 1;
                // When the daily boss is left, the level resumes as a boss fight if m_LevelPoint
                // has reached its maximum, otherwise as a normal monster. The value passed to
                // ExitDailyBoss is (NowLevel / 5) % 10; for example, NowLevel 37 gives 7 and
                // NowLevel 52 gives 0.
                m_isType = ((int)m_LevelPoint == (int)m_LevelPointMax) ? 2 : 0;
                int Infinity = ((int)PXSave.instance.NowLevel / 5) % 10;
                StartCoroutine(ExitDailyBoss(Infinity));
            } else if (m_WeekOrActivityBossScene) {
                m_TouchPanel.SetActive(false);
                m_Clontrol.m_ExitWeekBut.SetActive(false);
                // Records the selected boss's full HP as total damage. m_WeekOrActivity 0 selects
                // the weekly list and any other value selects the activity list.
                m_TotalDMG = m_WeekOrActivity == 0 ? m_WeekBossUI.m_WBBossDate[m_WeekBossUI.m_SelectBoss].BossHP : m_ActivityBossUI.m_ABBossDate[m_ActivityBossUI.m_SelectBoss].BossHP;
                m_WeekOrActivityBossScene = false;
                m_WBKill = true;
                WoolControl.Set(1f);
                // Both weekly and activity kills send a draw request through weeklyBossQuery, and
                // OnKillWeekBoss handles the reply.
                Loading.WaitShow();
                if (m_WeekOrActivity == 0) {
                    GameServer.weeklyBossQuery(new WeeklyBossQuery(WeeklyBossAction.draw, m_WeekBossUI.m_WBBossDate[m_WeekBossUI.m_SelectBoss].BossName, m_WeekBossUI.m_UseCP), OnKillWeekBoss);

                } else {
                    GameServer.weeklyBossQuery(new WeeklyBossQuery(WeeklyBossAction.draw, m_ActivityBossUI.m_ABBossDate[m_ActivityBossUI.m_SelectBoss].BossName, m_ActivityBossUI.m_UseCP), OnKillWeekBoss);

                }
            } else {
                // Normal kill: marks the fast level change for NextBakemono and drops any stored
                // return boss so that it is not spawned again.
                m_FastLevel = true;
                m_isReturnBoss = false;
                // The story event fires only for a boss on a level where NowLevel + 1 is a
                // multiple of 5.
                if (m_NowBakemono.m_isBoss && ((int)PXSave.instance.NowLevel + 1) % 5 == 0) {
                    StoryControl.instance.SheepBossKill();
                }
                if (PXSave.instance.IsKillBoss) {
                    OverBoss();
                } else {
                    // 重新指定怪物
                    OnNextLevel();
                }
            }
            // 2015 02 25 味方角色發動新攻擊時間增加，之後可能會重複使用 （魔力槍使用）
            if (m_NewAttackSlideEffectMax > 0) {
                // Fetches the SlideAttack1 effect from the pool and closes it, so the next monster
                // starts with no active slide attack.
                NewAttackSlideEffect _Slide = ObjectPool.instance.GetObj<NewAttackSlideEffect>("SlideAttack1");
                _Slide.Close();
                m_NewAttackSlideEffectMax = 0;
                m_NewAttackSlideShowTime = 0;
            }
            // Hides the HP bar and the daily button until NextBakemono restores them.
            m_Clontrol.m_BakemonoHPUI.GetComponent<UIWidget>().alpha = 0;
            m_Clontrol.m_EnterDailyBut.SetActive(false);
            // 怪物死亡聲音
            MasterAudio.PlaySoundAndForget("KillBakemono");
            // 怪物死亡
            m_NowBakemono.Death();
            // Forces HP to exactly 0 so the HP display below shows 0 and m_BossHP matches it.
            m_NowBakemono.m_HP = 0;
            m_BossHP = m_NowBakemono.m_HP;
            // Saves progress after every kill, including the counter changes above.
            PXSave.save();
        }
        // 計算血量
        m_Clontrol.m_BakemonoHP.text = ACValue.instance.SetString(Math.Max(m_NowBakemono.m_HP, 0)) + " HP";
        // The fill is the remaining share of the starting HP. For example, 250 left of 1000 gives
        // 0.25.
        m_Clontrol.m_BakemonoHPBar.fillAmount = (float)(m_NowBakemono.m_HP / m_AllBossHP);
        if (!m_isCashSkill1) {
            // The gauge rises as HP falls, to 0.749 in that example. The 0.999 keeps it just under
            // the 1 that NextBakemono sets.
            WoolControl.Set(0.999f - (float)(m_NowBakemono.m_HP / m_AllBossHP));
        }
        // Releases the reentry guard, so later HP updates are processed again.
        BakemonoisDeathRepeat = false;
    }
}
