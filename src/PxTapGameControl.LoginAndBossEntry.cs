/*
 * Sets up the main tap-battle session after login and handles the week and activity boss entry
 * flows. StartGame reads optional server-buff and ad settings from the localization table, fills
 * the skill, artifact and pet UI from saved data, and sets the level-point threshold before
 * starting the LoginGame coroutine. LoginGame drives the loading bar through staged setup,
 * downloads the event image, fades the scene in and out, waits for any first-login story, then
 * starts the monster cycle, pets, UI slide-in and background coroutines. OnNextLevel advances
 * progress after each fight. Both boss flows share a CP check, a confirmation dialog, a connection
 * check and a scene switch into EnterWeekBoss, with m_WeekOrActivity choosing which UI is used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using ElbeTix;
using GameSecurity;

public partial class PxTapGameControl : MonoBehaviour {

    #region Start Game

    public void StartGame() {
        // A value of -1 falls back to character 0, so the SetItem and SetSkill calls below always
        // receive a non-negative index.
        if (m_Character == -1) {
            m_Character = 0;
        }

        // The buff window check below reads GameServer.ServerTime directly in this same call,
        // without waiting for LoadServerTime.
        GameServer.LoadServerTime(LoadServerTime);

        m_NewAttackSlideEffectMax = 0;
        m_NewAttackTouchEffectMax = 0;

        // A lookup that returns its own key is treated as "not configured", so the buff is left
        // unchanged when no entry exists. Convert.ToDateTime throws on text that is not a date,
        // and ServerBuffEnd is read whenever ServerBuffStart exists. Both bounds are exclusive.
        if (TextLocalization.Language.text("ServerBuffStart") != "ServerBuffStart") {
            DateTime _BuffStart = Convert.ToDateTime(TextLocalization.Language.text("ServerBuffStart"));
            DateTime _BuffEnd = Convert.ToDateTime(TextLocalization.Language.text("ServerBuffEnd"));
            if (GameServer.ServerTime > _BuffStart && GameServer.ServerTime < _BuffEnd) {
                m_Clontrol.m_ServerBuffBtn.SetActive(true);  //超全服BUFF按鈕
                if (TextLocalization.Language.text("ServerBuffDMG") != "ServerBuffDMG") {
                    // double.Parse and int.Parse throw on malformed text, which stops StartGame
                    // before LoginGame is started.
                    HeroForm.instance.m_DamageServerBuff = double.Parse(TextLocalization.Language.text("ServerBuffDMG"));
                }
                if (TextLocalization.Language.text("ServerBuffCoin") != "ServerBuffCoin") {
                    HeroForm.instance.m_AddCoinServerBuff = double.Parse(TextLocalization.Language.text("ServerBuffCoin"));
                }
                if (TextLocalization.Language.text("ServerBuffReward") != "ServerBuffReward") {
                    HeroForm.instance.m_RewardServerBuff = int.Parse(TextLocalization.Language.text("ServerBuffReward"));
                }
            } else {
                // Outside the window, all three multipliers go back to 0 so earlier values are not
                // kept.
                m_Clontrol.m_ServerBuffBtn.SetActive(false);
                HeroForm.instance.m_DamageServerBuff = 0;
                HeroForm.instance.m_AddCoinServerBuff = 0;
                HeroForm.instance.m_RewardServerBuff = 0;
            }
        }

        PetForm.CheckPetEX();
        EquipmentForm.CheckInitEM();
        SoulEquipmentForm.CheckInitSolEm();

        m_DailyBossUI.Init();

        if (TextLocalization.Language.text("notAdLevel") != "notAdLevel") {
            // int.TryParse writes 0 to the field when parsing fails, replacing any earlier value.
            int.TryParse(TextLocalization.Language.text("notAdLevel"), out m_NotAdLevel);
        }

        if (TextLocalization.Language.text("notAdProbability") != "notAdProbability") {
            int.TryParse(TextLocalization.Language.text("notAdProbability"), out m_NotAdProbability);
        }
        m_Clontrol.m_CharacterSkillField.OpenUI();
        m_Clontrol.m_CharacterSkillField.m_HeroReItem.SetItem(PXSave.instance.NowLevel);

        // Only owned artifacts are filled, in order, so m_AFItem needs at least GetAFHaveCount()
        // entries. GetAFHave(num, 0) returns text that is parsed as an int here.
        for (int num = 0; num < ArtifactForm.instance.GetAFHaveCount(); num++) {
            m_Clontrol.m_ArtifactField.m_AFItem[num].SetInfor(int.Parse(ArtifactForm.instance.GetAFHave(num, 0)));
        }

        for (int num = 0; num < m_Clontrol.m_CharacterSkillField.m_HeroSkillItem.Length; num++) {
            m_Clontrol.m_CharacterSkillField.m_HeroSkillItem[num].SetItem(m_Character, HeroForm.instance.m_CharacterLV, HeroSkillForm.GetSkillLv(num), PXSave.instance.coin);
        }

        for (int num = 0; num < m_Clontrol.m_HeroSkill.Length; num++) {
            m_Clontrol.m_HeroSkill[num].SetSkill(m_Character);
        }

        m_Clontrol.m_FriendSkill.SetSkill();
        m_Clontrol.m_GuildSkill.SetSkill();

        for (int num = 0; num < m_Clontrol.m_SummonPetField.m_Item.Length; num++) {
            m_Clontrol.m_SummonPetField.m_Item[num].SetItem(PetForm.GetLv(num), PetForm.GetPetState(num), PetForm.GetEvolution(num));
        }
        m_Clontrol.m_CharacterSkillField.m_HeroItem.SetItem(m_Character, HeroForm.instance.m_CharacterLV);

        PXHUD.instance.AllUpdateHUD();

        if (m_ItemPetUPWeapon > 0) {
            m_Clontrol.m_PetWeaponBtn.SetActive(true);
        } else {
            m_Clontrol.m_PetWeaponBtn.SetActive(false);
        }
        m_DailyBossUpdate = 0;
        // The daily boss kill count comes from the server achievements. LoginGame later picks the
        // button sprite from this value.
        PXSave.instance.DailyBoss = GameServer.Achieve["KillDayBoss"].AsInt;
        m_Clontrol.m_DailyBossBtn.SetActive(true);

        m_isRank = (int)GameServer.playerStats["pstate"].AsInt;
        m_RankisStart = (int)GameServer.playerStats["pstop"].AsInt;

        // The rank button appears only when pstop is 1 and the player has reincarnated at least
        // once. Even then it stays hidden while a week or activity boss scene is active.
        if (m_RankisStart == 1 && PXSave.instance.ReincarnCount > 0) {
            m_Clontrol.m_RankBtn.GetComponent<UISprite>().spriteName = "DayBattle";
            if (!m_WeekOrActivityBossScene) {
                m_Clontrol.m_RankBtn.SetActive(true);
            }
        } else {
            m_Clontrol.m_RankBtn.SetActive(false);      //戰神峽谷
        }

        PXHUD.instance.OfflineAttackPanel.Init();

        if (PXSave.instance.OfflineTime.Year >= 2017 && m_PetCount > 0) {
            m_Clontrol.m_OfflineCoinBtn.SetActive(true);
        }

        // The threshold drops by one for every full 100 of m_Level_SD. The division happens in
        // float and is then truncated, so 250 gives 2.5, then 2, then a threshold of 8.
        m_LevelPointMax = 10 - (int)(ArtifactForm.instance.m_Level_SD / 100f);

        // Saved progress at or above the threshold is held one point short, and the Boss button is
        // shown instead. m_isType is 0 in both branches, so login never drops the player straight
        // into a boss fight.
        if (m_LevelPoint >= m_LevelPointMax) {
            PXSave.instance.IsKillBoss = true;

            m_LevelPoint = m_LevelPointMax - 1;
            m_isType = 0;
            m_Clontrol.m_BossBut.SetActive(true);
        } else {
            m_isType = 0;
        }

        int _NextLevel = PXSave.instance.NowLevel + 1;
        // Example: NowLevel 57 gives next level 58 and scene 57 / 5 = 11, then 11 % 10 = 1. The
        // scene index runs 0 to 9 and changes every five levels.
        int _ScenesType = PXSave.instance.NowLevel / 5 % 10;

        StartCoroutine(LoginGame(_ScenesType, _NextLevel));
    }

    IEnumerator LoginGame(int i_scenes, int i_level) {
        m_LevelSceneBG.LoadLevel();
        // Each stage draws a random value from its own band (0–11%, 11–21%, and so on), so the bar
        // never moves backwards. Each short wait lets a frame render.
        Loading.ShowProgress(UnityEngine.Random.Range(0f, 11f) / 100f);
        yield return new WaitForSeconds(0.1f);

        BakemonoInit();
        Loading.ShowProgress(UnityEngine.Random.Range(11f, 21f) / 100f);
        yield return new WaitForSeconds(0.1f);
        // The monster type is reset to 0 before BakamonoInit receives it.
        m_BakemonoType = 0;
        Loading.ShowProgress(UnityEngine.Random.Range(21f, 31f) / 100f);
        yield return new WaitForSeconds(0.1f);
        m_LevelBakemono.BakamonoInit(i_scenes, m_BakemonoType);
        Loading.ShowProgress(UnityEngine.Random.Range(31f, 41f) / 100f);
        yield return new WaitForSeconds(0.1f);

        WWW _www = new WWW(PXHUD.instance.EventPanels.m_URL + "?lang=" + SystemSettings.SettingData.instance.language);

        while (!_www.isDone) {
            // The download fills 40% to 90% of the bar. For example, a download progress of 0.5
            // shows 0.65.
            Loading.ShowProgress(0.4f + (_www.progress * 0.5f));
            yield return new WaitForEndOfFrame();
        }

        // Reached once the download has finished or failed; the texture is complete only when it
        // succeeded.
        PXHUD.instance.EventPanels.Init(_www.texture);

        // The sprite follows the kill count. For counts 1 to 4, an achieved first daily task
        // shifts the sprite down one: a count of 3 gives DayBoss2 when achieved and DayBoss3
        // otherwise. Counts outside 0 to 5 leave the sprite unchanged.
        if (PXSave.instance.DailyBoss == 0) {
            m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = DailyBossTask.Daily[0].achieved ? "DayBoss0" : "DayBoss0";
        } else if (PXSave.instance.DailyBoss > 0 && PXSave.instance.DailyBoss < 5) {
            m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = DailyBossTask.Daily[0].achieved ? "DayBoss" + (PXSave.instance.DailyBoss - 1).ToString() : "DayBoss" + PXSave.instance.DailyBoss.ToString();
        } else if (PXSave.instance.DailyBoss == 5) {
            m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = DailyBossTask.Daily[0].achieved ? "DayBoss4" : "DayBoss4";
        }
        Loading.ShowProgress(UnityEngine.Random.Range(91f, 95f) / 100f);
        yield return new WaitForSeconds(0.1f);

        // StartGame always sets m_isType to 0, so on login the first branch shows text such as "3
        // / 8" plus the level number NowLevel + 1.
        if (m_isType != 2) {
            m_Clontrol.m_LevelPointLabel.text = m_LevelPoint + " / " + m_LevelPointMax;
            m_Clontrol.m_LevelLabel.text = (PXSave.instance.NowLevel + 1).ToString();
        } else if ((m_isType == 2) && (i_level % 5 != 0)) {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "MINI";
        } else if ((m_isType == 2) && (i_level % 5 == 0)) {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "POWER";
        }

        Loading.ShowProgress(1f);
        // Each fixed step lerps 10% toward full after adding deltaTime. The added deltaTime lets
        // the value actually reach 1, and Mathf.Min clamps it to exactly 1 so the loop can end.
        float _color = Mathf.Min(m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1f);
        while (_color != 1) {
            _color = Mathf.Min(Mathf.Lerp(m_LevelSceneBG.m_Reflective.color.a + Time.deltaTime, 1f, 0.1f), 1f);
            m_LevelSceneBG.m_Reflective.color = new Color(_color, _color, _color, _color);
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(0.1f);

        TeachTask.InitUIState();

        Loading.Hide();

        // The story object is shown only once per save, because the flag is stored first.
        // Otherwise the object is destroyed, which is why the wait below also checks for null.
        if (!PXSave.instance.isOpenStory) {
            PXSave.instance.isOpenStory = true;
            m_NewAccountStory.gameObject.SetActive(true);
        } else {
            Destroy(m_NewAccountStory.gameObject);
        }

        // The fade-out subtracts half of deltaTime per step, so it is slower than the fade-in.
        // Mathf.Max clamps the value to exactly 0 so the loop ends.
        while (_color != 0) {
            _color = Mathf.Max(m_LevelSceneBG.m_Reflective.color.a - Time.deltaTime * 0.5f, 0f);
            m_LevelSceneBG.m_Reflective.color = new Color(_color, _color, _color, _color);
            yield return new WaitForFixedUpdate();
        }

        // A destroyed Unity object compares equal to null, so this wait ends at once when the
        // story was destroyed. Otherwise it waits until the story object is deactivated.
        yield return new WaitWhile(() => m_NewAccountStory != null && m_NewAccountStory.gameObject.activeInHierarchy);

        // The first tutorial story plays only while trophy 0 is not achieved, and the battle waits
        // for it to finish.
        if (!NewAtvice.TeachTrophy[0].achieved) {
            StoryControl.instance.TeachOneStory(0);
            yield return new WaitWhile(() => StoryControl.GetIsPlayStory);
        }

        StartCoroutine(NextBakemono(m_isType));

        // Pets in state 1 or 2 are opened. Pets in state 3 show their time left until rebirth
        // without zero padding, for example 1:5:9, and start RebornPet. Other states skip the
        // frame wait, so only handled pets are spread across frames.
        for (int num = 0; num < m_Pet.Length; num++) {
            if (PetForm.GetPetState(num) == 1 || PetForm.GetPetState(num) == 2) {
                m_Pet[num].OpenPet(1);
            } else if (PetForm.GetPetState(num) == 3) {
                DateTime _RebornTime = Convert.ToDateTime(PetForm.GetRebornTime(num));
                // The span is negative when the stored reborn time has already passed.
                TimeSpan _All = _RebornTime.Subtract(GameServer.ServerTime);
                int _HH = _All.Hours;
                int _MM = _All.Minutes;
                int _SS = _All.Seconds;
                m_Clontrol.m_SummonPetField.m_Item[m_petnumber].SetItem(PetForm.GetLv(m_petnumber),
                    PetForm.GetPetState(m_petnumber), PetForm.GetEvolution(m_petnumber));
                m_Clontrol.m_SummonPetField.m_Item[num].m_BtnText.text = _HH + ":" + _MM + ":" + _SS;
                StartCoroutine(RebornPet());
            } else {
                continue;
            }

            yield return new WaitForEndOfFrame();
        }

        Vector3 _Pos = Vector3.zero;

        // Taller screen ratios slide the top bar to +100 or +80 and the bottom bar to the mirrored
        // negative value. Other ratios use 0.
        if (m_Screen == ScreenRatio.NewMobile1) { //18:9
            _Pos = new Vector3(0f, 100f, 0f);
        } else if (m_Screen == ScreenRatio.NewMobile2) {//195:9
            _Pos = new Vector3(0f, 80f, 0f);
        } else {
            _Pos = new Vector3(0f, 0f, 0f);
        }

        // The starting positions are clamped so the top bar never begins below its target and the
        // bottom bar never begins above its own.
        int _TopY = Mathf.Max((int)m_Clontrol.m_TopUI.localPosition.y, (int)_Pos.y);
        int _BotY = Mathf.Min((int)m_Clontrol.m_BotUI.localPosition.y, (int)-_Pos.y);

        while (_TopY > _Pos.y && _BotY < _Pos.y) {
            _TopY = Mathf.Max((int)m_Clontrol.m_TopUI.localPosition.y, (int)_Pos.y);
            _BotY = Mathf.Min((int)m_Clontrol.m_BotUI.localPosition.y, (int)-_Pos.y);
            // Each fixed step moves the bars 20% of the remaining distance. The positions are
            // truncated to ints when read back.
            m_Clontrol.m_TopUI.localPosition = Vector3.Lerp(new Vector3(0f, _TopY, 0), new Vector3(0f, _Pos.y, 0), 0.2f);
            m_Clontrol.m_BotUI.localPosition = Vector3.Lerp(new Vector3(0f, _BotY, 0), new Vector3(0f, -_Pos.y, 0), 0.2f);
            yield return new WaitForFixedUpdate();
        }
        // Once the UI is in place, the tutorial check runs, the fly reward starts if trophy 4 is
        // achieved, and the save and DPS coroutines begin.
        PXHUD.instance.TeachTaskCheck();

        if (NewAtvice.TeachTrophy[4].achieved) {
            StartCoroutine(FlyRewardShow());
        }
        StartCoroutine(ServerSave());
        StartCoroutine(DpsUpdate());

    }

    #endregion

    /// <summary>
    /// Advances stage progress after a fight: it updates level and point, picks normal or boss
    /// type, updates labels, then either swaps scenes or spawns the next monster.
    /// </summary>
    void OnNextLevel() {
        m_TouchPanel.SetActive(false);
        m_Clontrol.m_BossBut.SetActive(false);
        m_isType = 0;
        // The threshold is recomputed each time because m_Level_SD can change. With a threshold of
        // 8: a point of 8 clears the boss, a lower point adds one, and a higher point is clamped
        // to 8. Once NowLevel reaches 3499, it is pinned there with the point set to 0.
        if (m_LevelPoint == 10 - (int)(ArtifactForm.instance.m_Level_SD / 100f) && PXSave.instance.NowLevel < 3499) {               //打完BOSS
            if (m_LevelPointMax != 10 - (int)(ArtifactForm.instance.m_Level_SD / 100f)) {
                m_LevelPoint = 10 - (int)(ArtifactForm.instance.m_Level_SD / 100f);
            } else {
                PXSave.instance.NowLevel++;
                m_LevelPoint = 0;

                // Tutorial steps open only when the mission panel is closed and m_isPtT is false.
                // Each step needs the previous step collected, its own step not achieved, and a
                // minimum level. Only the first matching step opens.
                if (!TeachTask.instance.m_MissonPanel.activeInHierarchy && !TeachTask.instance.m_isPtT) {
                    if (NewAtvice.TeachTrophy[1].collected && !NewAtvice.TeachTrophy[2].achieved && PXSave.instance.NowLevel >= 2) {
                        TeachTask.Open(NewAtvice.TeachTrophy[2].TrophyName, 2);
                    } else if (NewAtvice.TeachTrophy[2].collected && !NewAtvice.TeachTrophy[3].achieved && PXSave.instance.NowLevel >= 4) {
                        TeachTask.Open(NewAtvice.TeachTrophy[3].TrophyName, 3);
                    } else if (NewAtvice.TeachTrophy[3].collected && !NewAtvice.TeachTrophy[4].achieved && PXSave.instance.NowLevel >= 6) {
                        TeachTask.Open(NewAtvice.TeachTrophy[4].TrophyName, 4);
                    } else if (NewAtvice.TeachTrophy[4].collected && !NewAtvice.TeachTrophy[5].achieved && PXSave.instance.NowLevel >= 8) {
                        TeachTask.Open(NewAtvice.TeachTrophy[5].TrophyName, 5);
                    } else if (NewAtvice.TeachTrophy[5].collected && !NewAtvice.TeachTrophy[6].achieved && PXSave.instance.NowLevel >= 9) {
                        TeachTask.Open(NewAtvice.TeachTrophy[6].TrophyName, 6);
                    } else if (NewAtvice.TeachTrophy[6].collected && !NewAtvice.TeachTrophy[7].achieved && PXSave.instance.NowLevel >= 9) {
                        TeachTask.Open(NewAtvice.TeachTrophy[7].TrophyName, 7);
                    }
                }
            }
        } else if (m_LevelPoint < 10 - (int)(ArtifactForm.instance.m_Level_SD / 100f) && PXSave.instance.NowLevel < 3499) {   //一般關卡
            m_LevelPoint++;
        } else if (m_LevelPoint > 10 - (int)(ArtifactForm.instance.m_Level_SD / 100f) && PXSave.instance.NowLevel < 3499) {
            m_LevelPoint = 10 - (int)(ArtifactForm.instance.m_Level_SD / 100f);
        } else {
            PXSave.instance.NowLevel = 3499;
            m_LevelPoint = 0;
        }

        // This must be refreshed before the comparison below, so that the boss check uses the
        // current threshold.
        m_LevelPointMax = 10 - (int)(ArtifactForm.instance.m_Level_SD / 100f);

        if (m_LevelPoint == m_LevelPointMax) {
            m_isType = 2;
        } else {
            m_isType = 0;
        }

        int _NextLevel = PXSave.instance.NowLevel + 1;
        // NowLevel % 5 is used only to detect the start of a five-level block. _ScenesType2 uses
        // the same formula as StartGame.
        int _ScenesType = PXSave.instance.NowLevel % 5;
        int _ScenesType2 = PXSave.instance.NowLevel / 5 % 10;   //唯一可以調關卡

        if (m_isType != 2) {
            // At the level cap, the point label shows "MaxLevel" instead of a fraction.
            m_Clontrol.m_LevelPointLabel.text = PXSave.instance.NowLevel == 3499 ? "MaxLevel" : m_LevelPoint + " / " + m_LevelPointMax;
            m_Clontrol.m_LevelLabel.text = (PXSave.instance.NowLevel + 1).ToString();
        } else if ((m_isType == 2) && (_NextLevel % 5 != 0)) {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "MINI";
        } else if ((m_isType == 2) && (_NextLevel % 5 == 0)) {
            m_Clontrol.m_LevelPointLabel.text = "BOSS";
            m_Clontrol.m_LevelLabel.text = "POWER";
        }

        // The scene changes only right after a boss moves the level into a new block. For example,
        // NowLevel going from 4 to 5 gives 5 % 5 = 0 and point 0, so ExChangeWait runs with scene
        // 1.
        if (_ScenesType == 0 && m_LevelPoint == 0) {
            StartCoroutine(ExChangeWait(_ScenesType2, _NextLevel));
        } else {
            StartCoroutine(NextBakemono(m_isType));
        }
    }

    #region 週末boss

    /// <summary>
    /// Retry from the results screen checks CP against the results UI's values. If there is not
    /// enough CP, it suggests buying more. Otherwise it shows the wait indicator and asks the
    /// selected boss UI to reset its HP.
    /// </summary>
    public void OnKeepEnterWeekClick(GameObject go) {
        if (m_WeekBossResultsUI.m_CP < m_WeekBossResultsUI.m_UseCP) {
            m_WeekBossResultsUI.TipBuyCPItem();
        } else {
            Loading.WaitShow();
            if (m_WeekOrActivity == 0) {
                m_WeekBossUI.ResetBossHP();
            } else {
                m_ActivityBossUI.ResetBossHP();
            }
        }
    }

    public void OnUpdateBossHP(string err, string message) {
        // On an error, the same reset request is sent again, repeating until one succeeds.
        if (err != null) {
            if (m_WeekOrActivity == 0) {
                m_WeekBossUI.ResetBossHP();
            } else {
                m_ActivityBossUI.ResetBossHP();
            }
        } else {
            // On success, the wait indicator is hidden and the player confirms the CP cost, which
            // replaces [cp] in the text. The cost comes from the results UI for both boss kinds,
            // and m_WeekOrActivity picks which check method receives the answer.
            Loading.Hide();
            if (m_WeekOrActivity == 0) {
                ConfirmationWindow.Create(TextLocalization.Language.text("cohtap813").Replace("[cp]", m_WeekBossResultsUI.m_UseCP.ToString()), CheckWBChallenge);
            } else {
                ConfirmationWindow.Create(TextLocalization.Language.text("cohtap813").Replace("[cp]", m_WeekBossResultsUI.m_UseCP.ToString()), CheckABChallenge);
            }
        }
    }

    public void TeachEnterWeekBoss() {
        // The tutorial entry sets a fixed boss damage of 200 and skips both the CP check and the
        // confirmation, going straight to the connection check.
        m_WeekBossUI.m_DMG = 200;
        m_WBKill = true;
        m_WeekOrActivity = 0;
        GameServer.Internetconnection(LoadWeekBossScene);
    }

    void OnEnterWeekClick(GameObject go) {
        // The kill flag and boss kind are set before the CP check, so they change even when the
        // player cannot afford the fight.
        m_WBKill = true;
        m_WeekOrActivity = 0;
        if (m_WeekBossUI.m_CP < m_WeekBossUI.m_UseCP) {
            m_WeekBossUI.TipBuyCPItem();
        } else {
            // Touch input stays disabled while the dialog is open, and is restored only when the
            // player cancels.
            m_TouchPanel.SetActive(false);
            ConfirmationWindow.Create(TextLocalization.Language.text("cohtap813").Replace("[cp]", m_WeekBossUI.m_UseCP.ToString()), CheckWBChallenge);
        }
    }

    void CheckWBChallenge(bool value) {
        // The method returns without any change, leaving touch disabled, when the results UI is
        // hidden and no monster is current.
        if (!m_WeekBossResultsUI.gameObject.activeInHierarchy && m_NowBakemono == null) { return; }
        if (!value) {
            m_TouchPanel.SetActive(true);
        } else {
            GameServer.Internetconnection(LoadWeekBossScene);
        }
    }

    void LoadWeekBossScene() {
        // Re-entry is ignored while any week, activity or daily boss scene is active. The flags
        // set just below keep that guard closed for later calls.
        if (!m_WeekOrActivityBossScene && !m_DailyBossScene) {
            m_TouchPanel.SetActive(false);
            m_isType = 2;
            m_isPlayBoss = false;
            m_WeekOrActivityBossScene = true;
            m_isReward = false;
            m_Clontrol.m_BossBut.SetActive(false);
            if (m_Clontrol.m_RankBtn.activeInHierarchy) { m_Clontrol.m_RankBtn.SetActive(false); }
            m_Clontrol.m_DailyBossBtn.SetActive(false);
            m_Clontrol.m_ServerBuffBtn.SetActive(false);
            m_Clontrol.m_PetWeaponBtn.SetActive(false);
            m_Clontrol.m_FriendBtn.SetActive(false);
            m_Clontrol.m_DailyBtn.SetActive(false);
            m_Clontrol.m_TrophyBtn.SetActive(false);
            m_Clontrol.m_SettingBtn.SetActive(false);
            m_Clontrol.m_LeaderboardBtn.SetActive(false);
            m_Clontrol.m_BotUI.gameObject.SetActive(false);
            m_Clontrol.m_BakemonoHPUI.SetActive(false);
            // Hero, friend and guild skills and buffs are all stopped before the boss scene
            // starts.
            foreach (HeroSkill _ii in m_Clontrol.m_HeroSkill) {
                _ii.SkillOrBuffStop(false);
            }

            m_Clontrol.m_FriendSkill.SkillOrBuffStop(false);
            m_Clontrol.m_GuildSkill.SkillOrBuffStop(false);

            // Boss choices 3, 4 and 5 each have their own timer. A timer is renewed to server time
            // plus three days only after it has run out, so entering again inside the window does
            // not extend it.
            if (m_WeekBossUI.m_SelectBoss == 3) {
                if (GameServer.ServerTime > PXSave.instance.WeekBoss_SSRTime) {
                    PXSave.instance.WeekBoss_SSRTime = GameServer.ServerTime.AddDays(3);
                }
            } else if (m_WeekBossUI.m_SelectBoss == 4) {
                if (GameServer.ServerTime > PXSave.instance.WeekBoss_URTime) {
                    PXSave.instance.WeekBoss_URTime = GameServer.ServerTime.AddDays(3);
                }
            } else if (m_WeekBossUI.m_SelectBoss == 5) {
                if (GameServer.ServerTime > PXSave.instance.WeekBoss_LGTime) {
                    PXSave.instance.WeekBoss_LGTime = GameServer.ServerTime.AddDays(3);
                }
            }

            // Week and activity bosses both enter through EnterWeekBoss with m_isType set to 2.
            StartCoroutine(EnterWeekBoss(m_isType));
        }
    }

    #endregion

    #region 限時挑戰boss

    void OnEnterActivityClick(GameObject go) {
        m_WBKill = true;
        // This is the activity version of the week flow. It differs only in m_WeekOrActivity = 1
        // and in using the activity UI's CP values.
        m_WeekOrActivity = 1;
        if (m_ActivityBossUI.m_CP < m_ActivityBossUI.m_UseCP) {
            m_ActivityBossUI.TipBuyCPItem();
        } else {
            m_TouchPanel.SetActive(false);
            ConfirmationWindow.Create(TextLocalization.Language.text("cohtap813").Replace("[cp]", m_ActivityBossUI.m_UseCP.ToString()), CheckABChallenge);
        }
    }

    void CheckABChallenge(bool value) {
        // This guard checks the same week results UI as CheckWBChallenge.
        if (!m_WeekBossResultsUI.gameObject.activeInHierarchy && m_NowBakemono == null) { return; }
        if (!value) {
            m_TouchPanel.SetActive(true);
        } else {
            GameServer.Internetconnection(LoadActivityBossScene);
        }
    }

    /// <summary>
    /// Mirrors LoadWeekBossScene step for step, except that it renews the activity timers.
    /// </summary>
    void LoadActivityBossScene() {
        if (!m_WeekOrActivityBossScene && !m_DailyBossScene) {
            m_TouchPanel.SetActive(false);
            m_isType = 2;
            m_isPlayBoss = false;
            m_WeekOrActivityBossScene = true;
            m_isReward = false;
            m_Clontrol.m_BossBut.SetActive(false);
            if (m_Clontrol.m_RankBtn.activeInHierarchy) { m_Clontrol.m_RankBtn.SetActive(false); }
            m_Clontrol.m_DailyBossBtn.SetActive(false);
            m_Clontrol.m_ServerBuffBtn.SetActive(false);
            m_Clontrol.m_PetWeaponBtn.SetActive(false);
            m_Clontrol.m_FriendBtn.SetActive(false);
            m_Clontrol.m_DailyBtn.SetActive(false);
            m_Clontrol.m_TrophyBtn.SetActive(false);
            m_Clontrol.m_SettingBtn.SetActive(false);
            m_Clontrol.m_LeaderboardBtn.SetActive(false);
            m_Clontrol.m_BotUI.gameObject.SetActive(false);
            m_Clontrol.m_BakemonoHPUI.SetActive(false);
            foreach (HeroSkill _ii in m_Clontrol.m_HeroSkill) {
                _ii.SkillOrBuffStop(false);
            }
            m_Clontrol.m_FriendSkill.SkillOrBuffStop(false);
            m_Clontrol.m_GuildSkill.SkillOrBuffStop(false);

            // The activity timers are stored separately from the week timers, so the two windows
            // run independently.
            if (m_ActivityBossUI.m_SelectBoss == 3) {
                if (GameServer.ServerTime > PXSave.instance.ActivityBoss_SSRTime) {
                    PXSave.instance.ActivityBoss_SSRTime = GameServer.ServerTime.AddDays(3);
                }
            } else if (m_ActivityBossUI.m_SelectBoss == 4) {
                if (GameServer.ServerTime > PXSave.instance.ActivityBoss_URTime) {
                    PXSave.instance.ActivityBoss_URTime = GameServer.ServerTime.AddDays(3);
                }
            } else if (m_ActivityBossUI.m_SelectBoss == 5) {
                if (GameServer.ServerTime > PXSave.instance.ActivityBoss_LGTime) {
                    PXSave.instance.ActivityBoss_LGTime = GameServer.ServerTime.AddDays(3);
                }
            }

            StartCoroutine(EnterWeekBoss(m_isType));
        }
    }

    #endregion

}
