/*
 * Handles several of the game controller's server callbacks and timed effects: trophy and tutorial
 * updates, purchase reports, local notifications, throttled saves, a server-clock check, pet
 * draws, boss soul rewards and paid skills. Most work starts with a GameServer request whose
 * callback updates PXSave, the UI or fields shared with the rest of the partial class. Timed
 * effects are coroutines that set a flag (m_saveReturn, m_isCashSkill1, m_isCashSkill2,
 * m_isRunTime) while they run and clear it when they finish. The clock check is a loop:
 * LoadServerTime starts CheckServerTime, which calls NewServerTime, which in turn calls
 * LoadServerTime again.
 */
using UnityEngine;
using System.Collections;
using ElbeTix;
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using GameSecurity;
using UnityEngine.SceneManagement;
using SimpleJSON;

public partial class PxTapGameControl : MonoBehaviour {
	public enum ScreenRatio{ Mobile, NewMobile1, NewMobile2, Table };

	/// <summary>
	/// Camera orthographic sizes used as zoom targets; SetCameraZoom picks Close, and the Normal
	/// value is the size to zoom back out to.
	/// </summary>
	private struct CamZoom{
		public static float Normal = 25f;
		public static float Close = 6.5f;
	}
	/// <summary>
	/// HP bar scales that pair with the CamZoom values, so the bar can grow when the camera zooms
	/// in.
	/// </summary>
	private struct HpBarZoom{
		public static float Normal = 0.5f;
		public static float Close= 1.2f;
	}
	/// <summary>
	/// Callback for a trophy refresh: on error it changes nothing; otherwise it syncs the daily
	/// boss count, updates the daily boss button and opens at most one tutorial task.
	/// </summary>
	void OnTrophyUpdated(string error, string message){
		if(error != null){
			return;
		}
		// The kill count is read from the server achievement list, so the local save follows the
		// server after each refresh.
		PXSave.instance.DailyBoss = GameServer.Achieve["KillDayBoss"].AsInt;

		if(DailyBossTask.Daily[0].achieved && !DailyBossTask.Daily[0].collected){
			m_DailyBossUpdate = 0;
			// Trophy entries are zero-based, so a count of 3 checks Trophy[2].
			if(!DailyBossTask.Trophy[(int)PXSave.instance.DailyBoss - 1].collected){
				m_DailyBossUI.Collect();
			}
		}

		if(PXSave.instance.DailyBoss == 0){
			m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = DailyBossTask.Daily[0].achieved ? "DayBoss0" : "DayBoss0";
		}else if(PXSave.instance.DailyBoss > 0 && PXSave.instance.DailyBoss < 5){
			// For counts 1 to 4, an achieved daily task shows the previous sprite: a count of 3
			// shows "DayBoss2" if achieved and "DayBoss3" if not. Counts outside 0 to 5 leave the
			// sprite unchanged.
			m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = DailyBossTask.Daily[0].achieved ? "DayBoss" + (PXSave.instance.DailyBoss - 1).ToString() : "DayBoss" + PXSave.instance.DailyBoss.ToString();
		}else if(PXSave.instance.DailyBoss == 5){
			m_Clontrol.m_DailyBossBtn.GetComponent<UISprite>().spriteName = DailyBossTask.Daily[0].achieved ? "DayBoss4" : "DayBoss4";
		}

		//遊戲引導已完成時，顯示王領取按鈕
		if(!m_Clontrol.m_DailyBossBtn.activeInHierarchy && !m_WeekOrActivityBossScene && NewAtvice.TeachTrophy[7].collected){
			m_Clontrol.m_DailyBossBtn.SetActive(true);
		}

		// Refreshes the tutorial trophy flags before they are read below.
		NewAtvice.CheckAtvice();
		if(NewAtvice.TeachTrophy[0].achieved || 
		   NewAtvice.TeachTrophy[1].achieved || 
		   NewAtvice.TeachTrophy[2].achieved || 
		   NewAtvice.TeachTrophy[3].achieved || 
		   NewAtvice.TeachTrophy[4].achieved || 
		   NewAtvice.TeachTrophy[5].achieved || 
		   NewAtvice.TeachTrophy[6].achieved || 
		   NewAtvice.TeachTrophy[7].achieved){
			// The loading overlay is hidden if any of the eight tutorial trophies has been
			// achieved.
			Loading.Hide();
		}
		// The chain stops at the first achieved but uncollected step, so only the lowest such
		// index opens; later steps wait for a later refresh.
		if(NewAtvice.TeachTrophy[0].achieved && !NewAtvice.TeachTrophy[0].collected){
			TeachTask.Open(NewAtvice.TeachTrophy[0].TrophyName, 0);
		}else if(NewAtvice.TeachTrophy[1].achieved && !NewAtvice.TeachTrophy[1].collected){
			TeachTask.Open(NewAtvice.TeachTrophy[1].TrophyName, 1);
		}else if(NewAtvice.TeachTrophy[2].achieved && !NewAtvice.TeachTrophy[2].collected){
			TeachTask.Open(NewAtvice.TeachTrophy[2].TrophyName, 2);
		}else if(NewAtvice.TeachTrophy[3].achieved && !NewAtvice.TeachTrophy[3].collected){
			TeachTask.Open(NewAtvice.TeachTrophy[3].TrophyName, 3);
		}else if(NewAtvice.TeachTrophy[4].achieved && !NewAtvice.TeachTrophy[4].collected){
			TeachTask.Open(NewAtvice.TeachTrophy[4].TrophyName, 4);
		}else if(NewAtvice.TeachTrophy[5].achieved && !NewAtvice.TeachTrophy[5].collected){
			TeachTask.Open(NewAtvice.TeachTrophy[5].TrophyName, 5);
		}else if(NewAtvice.TeachTrophy[6].achieved && !NewAtvice.TeachTrophy[6].collected){
			TeachTask.Open(NewAtvice.TeachTrophy[6].TrophyName, 6);
		}else if(NewAtvice.TeachTrophy[7].achieved && !NewAtvice.TeachTrophy[7].collected){
			TeachTask.Open(NewAtvice.TeachTrophy[7].TrophyName, 7);
		}
	}
	/// <summary>
	/// Builds a snapshot of the purchase and the player's progress into the shared result field and
	/// sends it to the server. Values are read when the call is made, so call it after the purchase
	/// has been applied locally if the report should include it.
	/// </summary>
	public void BeforeReportBattleIAP(string _sku, string _price, string _receipt, string _pay, string _getGoods){
		result = new SimpleJSON.JSONClass();
		result["baccarat"].AsBool = true;
		result["sku"] = _sku;
		result["price"] = _price;
		result["pay"] = _pay;
		result["getGoods"] = _getGoods;
		result["receipt"] = _receipt;
		
		result["coin"].AsDouble = PXSave.instance.coin;
		result["gem"].AsDouble = PXSave.instance.gem;
		result["NowLevel"].AsInt = PXSave.instance.NowLevel;
		result["TopLevel"].AsInt = PXSave.instance.MaxLevel;
		result["checkinTotal"].AsInt = GameServer.playerInfo.checkinTotal;
		result["HeroCount"].AsInt = PXSave.instance.NowHeros;
		result["Peeling"].AsInt = PXSave.instance.Peeling;
		result["PrestigeCount"].AsDouble = PXSave.instance.ReincarnCount;
		result["TouchCount"].AsDouble = PXSave.instance.TouchCount;
		result["TouchPowCount"].AsDouble = PXSave.instance.CritCount;
		result["AllPetDeathCount"].AsDouble = PXSave.instance.AllPetDeathCount;
		result["AllPetLevel"].AsInt = PetForm.GetAllLv();
		result["dailyKillMonster"].AsDouble = PXSave.instance.Daily_KillBakemonoCount;
		result["dailyKillWing"].AsDouble = PXSave.instance.Daily_TouchRewardCount;
		result["petform"] = " ";
		result["characterform"] = " ";
		// Sends m_isRank only when m_ReturnRank is set, and 0 otherwise.
		result["pstate"].AsInt = m_ReturnRank ? m_isRank : 0;
		result["TransCrystal"].AsDouble = PXSave.instance.TransCrystal;
		result["TopTransCrystal"].AsDouble = PXSave.instance.TcCount;
		result["Artifact"].AsInt = ArtifactForm.instance.GetAFHaveCount();
		result["DPS"].AsDouble = PetForm.GetAllDPS();
		// A fixed 24-hour format keeps the string independent of the device culture.
		result["LastTransTime"] = PXSave.instance.LastTransTime.ToString("yyyy-MM-dd HH:mm:ss");
		result["myLv"].AsInt = (int)HeroForm.instance.m_CharacterLV;
		
		DeBug("Battle IAP Json:\n" + result.ToString());
		GameServer.reportBattleIAP(result, OnBattleReportIAP);
	}
	void OnBattleReportIAP(string error, SimpleJSON.JSONClass message){
	}
	public static void DeBug(string i_text){
	}
	/// <summary>
	/// Clears all pending local notifications, then schedules new ones for the time the player is
	/// away. Every scheduling step is in one try block, so a failure at any step skips all the
	/// steps after it.
	/// </summary>
	public void OfflineTip(){
		try{
			SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
		}catch{
			// If cancelling throws, the two stored notification keys are deleted instead, so the
			// notification manager's saved state is cleared.
			if(PlayerPrefs.HasKey("AndroidNotificationManagerKey")){
				PlayerPrefs.DeleteKey("AndroidNotificationManagerKey");
			}
			if(PlayerPrefs.HasKey("AndroidNotificationManagerKey_ID")){
				PlayerPrefs.DeleteKey("AndroidNotificationManagerKey_ID");
			}
		}
		
		try{
			string l_Title = TextLocalization.Language.text("gameName");
			string l_NoticeText;
			int l_Time = 0;
			int l_GMTime = 0;
			// A missing key makes the lookup return the key itself, so the offset stays 0 unless
			// the localized "DSTime" text is set; a value that does not parse also leaves 0.
			if(TextLocalization.Language.text("DSTime") != "DSTime"){
				int.TryParse(TextLocalization.Language.text("DSTime"), out l_GMTime);
			}
			//設備已經全部修復溜
			l_NoticeText = "牧場設備已經全部修復完成囉~聽說現正夯的減肥術就是是除毛了，只是等了好久怎麼還沒..咩~";
			
			// Scheduled only when a pet is still reviving, 10 seconds after the latest revive
			// time.
			if(PetForm.GetPetMaxRebornTime() >= GameServer.ServerTime){
				l_Time = (int)PetForm.GetPetMaxRebornTime().Subtract(GameServer.ServerTime).TotalSeconds + 10;
				SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(l_Title, l_NoticeText, l_Time);
			}
			
			l_NoticeText = "比賽時間已經到囉，請主人回到牧場一同參加競賽吧!";
			// The delay runs to the target day's midnight plus (8 - offset) hours. Sunday, Tuesday
			// and Friday target the next day, Thursday targets two days ahead, and Monday,
			// Wednesday and Saturday target the same day. Example: on a Wednesday at 05:00 server
			// time with offset 0, the target is 08:00 the same day, so the delay is 10800 s.
			if(m_RankisStart >= 0 && (double)PXSave.instance.ReincarnCount > 0){
				switch(GameServer.ServerTime.DayOfWeek){
				case DayOfWeek.Sunday:
					l_Time = (int)(new DateTime(GameServer.ServerTime.Year, GameServer.ServerTime.Month, GameServer.ServerTime.Day).AddDays(1).AddHours(8 - l_GMTime).Subtract(GameServer.ServerTime).TotalSeconds);
					break;
				case DayOfWeek.Monday:
					l_Time = (int)(new DateTime(GameServer.ServerTime.Year, GameServer.ServerTime.Month, GameServer.ServerTime.Day).AddHours(8 - l_GMTime).Subtract(GameServer.ServerTime).TotalSeconds);
					break;
				case DayOfWeek.Tuesday:
					l_Time = (int)(new DateTime(GameServer.ServerTime.Year, GameServer.ServerTime.Month, GameServer.ServerTime.Day).AddDays(1).AddHours(8 - l_GMTime).Subtract(GameServer.ServerTime).TotalSeconds);
					break;
				case DayOfWeek.Wednesday:
					l_Time = (int)(new DateTime(GameServer.ServerTime.Year, GameServer.ServerTime.Month, GameServer.ServerTime.Day).AddHours(8 - l_GMTime).Subtract(GameServer.ServerTime).TotalSeconds);
					break;
				case DayOfWeek.Thursday:
					l_Time = (int)(new DateTime(GameServer.ServerTime.Year, GameServer.ServerTime.Month, GameServer.ServerTime.Day).AddDays(2).AddHours(8 - l_GMTime).Subtract(GameServer.ServerTime).TotalSeconds);
					break;
				case DayOfWeek.Friday:
					l_Time = (int)(new DateTime(GameServer.ServerTime.Year, GameServer.ServerTime.Month, GameServer.ServerTime.Day).AddDays(1).AddHours(8 - l_GMTime).Subtract(GameServer.ServerTime).TotalSeconds);
					break;
				case DayOfWeek.Saturday:
					l_Time = (int)(new DateTime(GameServer.ServerTime.Year, GameServer.ServerTime.Month, GameServer.ServerTime.Day).AddHours(8 - l_GMTime).Subtract(GameServer.ServerTime).TotalSeconds);
					break;
				}
				// Delays of 60 s or less, including targets already past, are not scheduled.
				if(l_Time > 60)
					SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(l_Title, l_NoticeText, l_Time);
			}
			
			l_NoticeText = "挑戰值已經充滿溜，趕快回來幫毛澎澎的肥羊剪毛吧!";
			// Only scheduled when week boss info has loaded and the challenge value is below its
			// maximum.
			if(m_WeekBossUI.m_WBInfoJSON != null){
				if(m_WeekBossUI.m_CP < m_WeekBossUI.m_CPMax){
					int _x_value = GameServer.ItemList["cpt"].AsInt * 60;
					// The item value "cpt" is taken as minutes since 1970-01-01, then shifted by
					// (-3 - offset) hours and measured from the current server time.
					l_Time = (int)new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(_x_value).AddHours(-3 - l_GMTime).Subtract(GameServer.ServerTime).TotalSeconds;
					if(l_Time > 60)
						SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(l_Title, l_NoticeText, l_Time);
				}
			}
			
			l_NoticeText = "離線金幣已達上限囉~聽說今天是那個超漂亮姊姊來剪毛!好期待呦(>////<)";
			l_Time = 259210;
			SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(l_Title, l_NoticeText, l_Time);
			l_NoticeText = "一隻羊..咩~ 兩隻羊..咩~ 三隻羊..(￣o￣).zZ";
			// The two comeback delays are read from localized text; if this parse fails, the
			// remaining notification is skipped by the catch.
			l_Time = int.Parse(TextLocalization.Language.text("OfflineComebackTime2"));
			SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(l_Title, l_NoticeText, l_Time);
			l_NoticeText = "";
			l_Time = int.Parse(TextLocalization.Language.text("OfflineComebackTime1"));
			SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(l_Title, l_NoticeText, l_Time);
		}catch{
		}
	}
	/// <summary>
	/// Throttles saves: while a previous save is still in its wait window, the call is dropped
	/// unless _saveMustBe is true. A forced save starts a second coroutine, and whichever wait
	/// finishes first clears the flag.
	/// </summary>
	public void savePxData(JSONClass _json, bool _saveMustBe = false){
		if(m_saveReturn && !_saveMustBe)
			return;
		StartCoroutine(savePxDataWait(_json));
	}
	/// <summary>
	/// On success, stores the server time and resets the elapsed counter that NewServerTime
	/// compares against. On error nothing is started, so the five-minute check loop stops.
	/// </summary>
	void LoadServerTime(string err, string message){
		if(err == null){
			DeBug("現在伺服器時間:" + message + ", 現在本機端時間:" + System.DateTime.Now + "兩者相差:" + System.DateTime.Now.Subtract(Convert.ToDateTime(message)));
			m_LoadServerTime = Convert.ToDateTime(message);
			m_GameDuration = 0;
			m_isRunTime = true;
			StartCoroutine(CheckServerTime());
		}else{
			return;
		}
	}
	void NewServerTime(string err, string message){
		if(err == null){
			DeBug("新伺服器時間:" + Convert.ToDateTime(message).ToString() + "\n舊伺服器時間:" + m_LoadServerTime.ToString() + "\n相對伺服器時間:" + m_LoadServerTime.AddSeconds(m_GameDuration));
			// Both times are rebuilt as whole days since DateTime.MinValue plus hour, minute and
			// second, so fractions of a second are dropped before comparing.
			TimeSpan _oldTimeServer = new TimeSpan((int)m_LoadServerTime.AddSeconds(m_GameDuration).Subtract(DateTime.MinValue).TotalDays, m_LoadServerTime.AddSeconds(m_GameDuration).Hour, m_LoadServerTime.AddSeconds(m_GameDuration).Minute, m_LoadServerTime.AddSeconds(m_GameDuration).Second);
			TimeSpan _newTimeServer = new TimeSpan((int)Convert.ToDateTime(message).Subtract(DateTime.MinValue).TotalDays, Convert.ToDateTime(message).Hour, Convert.ToDateTime(message).Minute, Convert.ToDateTime(message).Second);
			// A ratio below 1 means the new server time is earlier than the expected time (last
			// server time plus m_GameDuration seconds). For example, an expected time of 10:05:00
			// and a reported 10:04:59 shows the notice and reloads the "loading" scene; otherwise
			// the cycle restarts.
			if(_newTimeServer.TotalSeconds / _oldTimeServer.TotalSeconds < 1.0f){
				TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
				SceneManager.LoadSceneAsync("loading");
			}else{
				GameServer.LoadServerTime(LoadServerTime);
			}
		}else{
			return;
		}
	}
	/// <summary>
	/// Waits five minutes, then clears m_isRunTime and asks for a fresh server time to compare in
	/// NewServerTime.
	/// </summary>
	IEnumerator CheckServerTime(){
		yield return new WaitForSeconds(300);
		m_isRunTime = false;
		GameServer.LoadServerTime(NewServerTime);
	}
	/// <summary>
	/// Reports whether a save wait window is still open.
	/// </summary>
	public bool savePxDataTest(){
		return m_saveReturn;
	}
	/// <summary>
	/// The flag is raised before writing, so callers of savePxData that arrive during the write and
	/// the wait are throttled. A failed PlayerPrefs write is ignored, but the wait still runs.
	/// </summary>
	IEnumerator savePxDataWait(JSONClass _json){
		m_saveReturn = true;
		try{
			PlayerPrefs.SetString("data", _json.ToString());
		}catch{
		}
		yield return new WaitForSeconds(m_saveWaitTime);
		m_saveReturn = false;
	}
	public void ShowPetUP(int i_amount){
		StartCoroutine(PetUP(i_amount));
	}
	#region 毛球突破
	/// <summary>
	/// Requests one draw of item "10" per loop, with a 3-second pause between draws. A failed draw
	/// only shows a notice, and the loop still goes on to the next draw.
	/// </summary>
	public IEnumerator PetUP(int d_amount){
		for(int i = 0; i < d_amount; i++){
			m_PetGet = false;
			GameServer.itemQuery(new ItemQuery(ItemAction.draw, "10", 1), CheckItem10Server);
			yield return new WaitWhile(() => m_PetGet);
			yield return new WaitForSeconds(3f);
		}
	}
	void CheckItem10Server(string err, string message){
		if(err != null){
			TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
			return;
		}else{
			m_PetGet = true;
			var N = new JSONClass();
			N = (JSONClass) JSON.Parse(message);
			// Reads two characters at offset 4 of the result node's string form and subtracts 1 to
			// get a zero-based pet index; for example, characters "03" give index 2.
			int _x_value = int.Parse(N["result"][0]["result"].ToString().Substring(4, 2)) - 1;
			PetForm.instance.m_StrengthenCount[_x_value] += 1;
			PetEary.ShowEnhancement(_x_value);
			// Saves after each successful draw, so each strengthen count is stored as it arrives.
			PXSave.save(true);
		}
	}
	#endregion
	/// <summary>
	/// Callback for the boss soul reward. The soul name is the current monster's name with "SP"
	/// replaced by "SOL", "(Clone)" removed and a tier digit from 1 to 6 added by level. Example: a
	/// level-300 monster named "BossSP(Clone)" gives "BossSOL2". Levels outside 49 to 3499 leave
	/// the name empty.
	/// </summary>
	void OnEranBossSol(string err, string message){
		Loading.Hide();
		string _SolName = string.Empty;
		if(PXSave.instance.NowLevel >= 49 && PXSave.instance.NowLevel <= 248){
			_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "1";
		}else if(PXSave.instance.NowLevel >= 249 && PXSave.instance.NowLevel <= 498){
			_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "2";
		}else if(PXSave.instance.NowLevel >= 499 && PXSave.instance.NowLevel <= 998){
			_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "3";
		}else if(PXSave.instance.NowLevel >= 999 && PXSave.instance.NowLevel <= 1498){
			_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "4";
		}else if(PXSave.instance.NowLevel >= 1499 && PXSave.instance.NowLevel <= 2498){
			_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "5";
		}else if(PXSave.instance.NowLevel >= 2499 && PXSave.instance.NowLevel <= 3499){
			_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "6";
		}
		if(err != null){
			// On error, the player is asked to retry; the soul name is shown in the dialog.
			ConfirmationWindow.Create(TextLocalization.Language.text("reportFail") + "\n" + _SolName, OnEranBossSolError);
			return;
		}else{
			MasterAudio.PlaySoundAndForget("Get");
			SoulEquipmentForm.AddSolEm(_SolName, 1);
			EquipmentEran.ShowEM(_SolName);
			m_isEranBossSOL = false;
		}
	}
	/// <summary>
	/// On confirm, repeats the buy request for the same tier with OnEranBossSol as its callback, so
	/// each failure can lead to another retry. Outside the level ranges, no request is sent.
	/// </summary>
	void OnEranBossSolError(bool value){
		if(value){
			Loading.WaitShow();
			string _SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty);
			if(PXSave.instance.NowLevel >= 49 && PXSave.instance.NowLevel <= 248){
				_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "1";
				GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SolName, 1), OnEranBossSol);
			}else if(PXSave.instance.NowLevel >= 249 && PXSave.instance.NowLevel <= 498){
				_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "2";
				GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SolName, 1), OnEranBossSol);
			}else if(PXSave.instance.NowLevel >= 499 && PXSave.instance.NowLevel <= 998){
				_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "3";
				GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SolName, 1), OnEranBossSol);
			}else if(PXSave.instance.NowLevel >= 999 && PXSave.instance.NowLevel <= 1498){
				_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "4";
				GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SolName, 1), OnEranBossSol);
			}else if(PXSave.instance.NowLevel >= 1499 && PXSave.instance.NowLevel <= 2498){
				_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "5";
				GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SolName, 1), OnEranBossSol);
			}else if(PXSave.instance.NowLevel >= 2499 && PXSave.instance.NowLevel <= 3499){
				_SolName = m_NowBakemono.name.Replace("SP", "SOL").Replace("(Clone)", string.Empty) + "6";
				GameServer.itemQuery(new ItemQuery(ItemAction.buy, _SolName, 1), OnEranBossSol);
			}
		}
	}
	/// <summary>
	/// Applies a paid skill by index: 0 and 1 start timed coroutines; 2, 3, 5 and 6 set expiry
	/// times relative to the server clock and open the item UI; 4 resets hero skill cooldowns. Any
	/// index, including unknown ones, is followed by a forced save.
	/// </summary>
	public void StartSkill(int i_CashNumber){
		switch(i_CashNumber){
		case 0://炸金幣
			m_isCashSkill1 = true;
			StartCoroutine(CashSkill1());
			break;
		case 1://錯亂對方
			m_isCashSkill2 = true;
			StartCoroutine(CashSkill2());
			break;
		case 2://2分鐘內每毛摳+10%傷害
			m_CashSkillTouchOverTime = GameServer.ServerTime.AddMinutes(2);
			m_Clontrol.m_OtherItemField.OpenUI();
			break;
		case 3:
			m_CashSkillPetNotDeathOverTime = GameServer.ServerTime.AddDays(1);
			m_Clontrol.m_OtherItemField.OpenUI();
			break;
		case 4://所有英雄技能CD清除
			for(int i = 0; i < m_Clontrol.m_HeroSkill.Length; i++)
				HeroSkillForm.instance.m_UsageTime[i] = GameServer.ServerTime.AddSeconds(-1).ToString();
			break;
		case 5://1天內物怪會膨脹
			m_CashSkillBakemonoTonTonOverTime = GameServer.ServerTime.AddDays(1);
			m_Clontrol.m_OtherItemField.OpenUI();
			break;
		case 6://1天內自動清場
			m_CashSkillAutoClearanceTime = GameServer.ServerTime.AddDays(1);
			m_Clontrol.m_OtherItemField.OpenUI();
			break;
		}
		PXSave.save(true);
	}
	IEnumerator CashSkill1(){
		// Estimates monster HP from the level: growth of 1.57*Y per level up to level 156, then
		// 1.17*Z per level after it. Example: NowLevel 0 with X=Y=Z=1 gives 18.5*1.57 = 29.045.
		double _HP = 18.5 * m_BakemonoMyX * System.Math.Pow(1.57 * m_BakemonoMyY, Mathf.Min(PXSave.instance.NowLevel + 1, 156)) * System.Math.Pow(1.17 * m_BakemonoMyZ, Mathf.Max(0, PXSave.instance.NowLevel + 1 - 156));
		// Coin equals ceil(HP times a rate) times 5000, scaled by the coin buff. The rate is 0.02
		// plus 0.00045 per level, capped at 150 levels. Continuing the example: 29.045*0.02045 ≈
		// 0.594, which rounds up to 1, so 5000 coins with no buff.
		double _addCoin = System.Math.Ceiling(_HP * (0.02d + (0.00045d * Mathf.Min(PXSave.instance.NowLevel + 1, 150)))) * 5000 * (1d + HeroForm.instance.m_AddCoinServerBuff / 100d);
		// The coin request goes to the server before the animation starts, so the award does not
		// depend on the effect finishing.
		GameServer.statsQuery(new StatsQuery(StatsAction.earn, "coin", _addCoin), AddCoin);
		GFXS _ef = ObjectPool.instance.GetObj<GFXS>("CashSkill1"); 
		if(_ef != null)
			_ef.SetOpen(new Vector3(0, 0, 0));
		// Fills the wool gauge from 0 toward 1 over 5 seconds of frame time, then sets it to 1
		// exactly.
		for (float x_value = 0; x_value < 5f; x_value += Time.deltaTime) {
			WoolControl.Set(x_value / 5f);
			yield return new WaitForEndOfFrame();
		}
		WoolControl.Set(1);
		GFX _ef1 = ObjectPool.instance.GetObj<GFX>("CashSkill11"); 
		if(_ef1 != null)
			_ef1.Setup(new Vector3(0, 0, 0));
		MasterAudio.PlaySoundAndForget("CashSkill0");
		SprayCGValue.instance.SetCoin(20, _addCoin, WoolControl.Posinion);
		yield return new WaitForSeconds(0.5f);
		_ef.SetClose();
		yield return new WaitForSeconds(3.5f);
		// The flag clears about 4 seconds after the coins are sprayed, so the skill is blocked for
		// the whole animation.
		m_isCashSkill1 = false;
	}
	void AddCoin(string error, string message){
	}
	/// <summary>
	/// Darkens the screen, hits the current monster twice, then fades back.
	/// </summary>
	IEnumerator CashSkill2(){
		SetCameraZoom();
		GFX _skill1 = ObjectPool.instance.GetObj<GFX>("CashSkill2");
		float _color = Mathf.Min(m_LevelSceneBG.m_SkillMask.color.a + Time.deltaTime * 0.3f, 0.5f);
		while(_color != 0.5f){
			// Each fixed step moves the mask alpha 10% of the way toward 1, capped at 0.5; the
			// loop exits once the cap is reached.
			_color = Mathf.Min(Mathf.Lerp(m_LevelSceneBG.m_SkillMask.color.a + Time.deltaTime * 0.3f, 1f, 0.1f), 0.5f);
			m_LevelSceneBG.m_SkillMask.color = new Color(0, 0, 0, _color);
			yield return new WaitForFixedUpdate();
		}
		Wobble();
		_skill1.Setup(m_NowBakemono.transform.position);
		yield return new WaitForSeconds(0.2f);
		// HP is read once before the loop, so both hits use the same amount. Example: HP 99 gives
		// 100, and each hit deals 50 + 10 = 60.
		double _AllHP = (m_NowBakemono.m_HP ) + 1;
		for(int i = 0; i < 2; i++){
			// Stops hitting if the touch panel closes, for example after the monster dies.
			if(m_TouchPanel.activeSelf){
				double _Damage = _AllHP / 2d;
				_Damage += _Damage * 0.2f;
				m_NowBakemono.IsDamage(2, _Damage, 1, false, false, false, false);
				m_BossHP = m_NowBakemono.m_HP;
				BakemonoisDeath(m_NowBakemono.m_HP);
				FloatTextPanel.FloatShow(ACValue.instance.SetString(_Damage), 60, 0, m_NowBakemono.transform.position / m_SheepCamera.orthographicSize + new Vector3(0, 300, 0), 1.2f, 0.7f, new Vector3(0, 200, 0), true);
				WoolControl.Set((float)(0.999f - (m_NowBakemono.m_HP / m_AllBossHP)));
				yield return new WaitForSeconds(0.2f);
			}else{
				break;
			}
		}
		// Fades the mask out by 0.3 alpha per second until it reaches 0, then releases the skill
		// flag.
		while(_color != 0){
			_color = Mathf.Max(m_LevelSceneBG.m_SkillMask.color.a - Time.deltaTime * 0.3f, 0f);
			m_LevelSceneBG.m_SkillMask.color = new Color(0, 0, 0, _color);
			yield return new WaitForFixedUpdate();
		}
		m_isCashSkill2 = false;
	}
	/// <summary>
	/// Starts a zoom-in on the camera and HP bar unless the zoom setting is on. The zoom itself is
	/// applied elsewhere from the two targets and m_ZoomOutTimer.
	/// </summary>
	public void SetCameraZoom(){
		if(SystemSettings.SettingData.instance.zoom)
			return;
		m_CamZoomTarget = CamZoom.Close;
		m_HpbarZoomTarget = HpBarZoom.Close;
		m_ZoomOutTimer = 1; 
	}
}
