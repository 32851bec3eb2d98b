/*
 * Runs the main HUD: it keeps currency and damage labels current, shows the player portrait, and
 * walks the player through start-up panels. TeachTaskCheck either opens the next tutorial step or,
 * once the last is collected, starts a coroutine chain where each panel waits for the previous one
 * to close: check-in, limited-time shop, mail, soul equipment stock, bulletin, offline attack,
 * then an optional story unlock. It also freezes time when focus is lost, restarts after a long
 * absence, schedules a return notification, and clears state on logout before loading the loading
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Handle the HUD for coin, gem and etc. resource
public class PXHUD : MBehaviour
{
	public static PXHUD instance;
	
	// Public
	public UITexture profilePic;
	public UITexture fbpic;
	public UILabel[] m_PlayerName;
	public UILabel[] m_CoinValue;
	public UILabel[] m_GemValue;
	public UILabel[] m_AFValue;
	public UILabel m_AFAllDPS;
	public UILabel[] m_CharacterDMG;
	public UILabel[] m_PetAllDps;
	public GameObject MailPanel;
	public GameObject CheckinPanel;
	public GameObject TimeLimShopPanel;
	public OfflineAttack OfflineAttackPanel;
	public EventPanel EventPanels;
	public HeroSoulEquipmentStock SoulEquipmentStock;
	public string[] MusicName;
	
	private bool m_isReturn = false;
	private System.DateTime suspendTime;
	private bool restartInit = false;
	private float m_WaitTime = 0.2f;
	
	// Initialize and setup
	void Awake()
	{
		instance = this;
		PXSave.SetGameSpeed(SystemSettings.SettingData.instance.gameSpeed);
		OfferwallButton.SetGemCallback(OnOfferwallReward);
	}
	
	void OnOfferwallReward(int gem)
	{
		// Offerwall rewards under one gem are ignored; others are announced and added to the saved
		// gems.
		if (gem < 1)
		{
			return;
		}
		
		TextEffect.Notice(TextLocalization.Language.text("earn") + ' ' + gem.ToString("N0") + ' ' + TextLocalization.Language.text("gem"));
		PXSave.earnCurrency(InGameCurrency.gem, gem);
	}
	
	public void Init()
	{
		// Activated first because the refresh coroutine cannot be started on an inactive object.
		gameObject.SetActive(true);
		AllUpdateHUD();
		
		Texture2D pic = ElbeTix.GameServer.ProfilePic;
		
		if (pic != null)
		{
			profilePic.mainTexture = pic;
			fbpic.mainTexture = pic;
		}
		
		ElbeTix.GameServer.retreiveLeaderboard("TopLevel", OnLeaderBoardLoaded);
	}
	
	// This callback will receive the global rankings
	void OnLeaderBoardLoaded(string error, string message)
	{
	}
	
	public void TeachTaskCheck()
	{
		string tipTitle = string.Empty;
		// Finds the first step from 1 to 5 that is achieved while the next is not and shows its
		// localized "<name>Tip" hint; if none matches, no hint is shown.
		if (NewAtvice.TeachTrophy[1].achieved && !NewAtvice.TeachTrophy[2].achieved)
		{
			tipTitle = NewAtvice.TeachTrophy[1].TrophyName;
		}
		else if (NewAtvice.TeachTrophy[2].achieved && !NewAtvice.TeachTrophy[3].achieved)
		{
			tipTitle = NewAtvice.TeachTrophy[2].TrophyName;
		}
		else if (NewAtvice.TeachTrophy[3].achieved && !NewAtvice.TeachTrophy[4].achieved)
		{
			tipTitle = NewAtvice.TeachTrophy[3].TrophyName;
		}
		else if (NewAtvice.TeachTrophy[4].achieved && !NewAtvice.TeachTrophy[5].achieved)
		{
			tipTitle = NewAtvice.TeachTrophy[4].TrophyName;
		}
		else if (NewAtvice.TeachTrophy[5].achieved && !NewAtvice.TeachTrophy[6].achieved)
		{
			tipTitle = NewAtvice.TeachTrophy[5].TrophyName;
		}

		if (tipTitle.Length > 0)
		{
			TeachTask.instance.m_TeachTipTxt.text = TextLocalization.Language.text(tipTitle + "Tip");
			TeachTask.instance.m_TeachTipTxt.SetActive(true);
		}
		
		// 第一步
		if (!NewAtvice.TeachTrophy[0].achieved || (NewAtvice.TeachTrophy[0].achieved && !NewAtvice.TeachTrophy[0].collected))
		{
			TeachTask.Open(NewAtvice.TeachTrophy[0].TrophyName, 0);
		}
		// 第二步
		else if (!NewAtvice.TeachTrophy[1].achieved || (NewAtvice.TeachTrophy[1].achieved && !NewAtvice.TeachTrophy[1].collected))
		{
			TeachTask.Open(NewAtvice.TeachTrophy[1].TrophyName, 1);
		}
		// 第三步
		else if ((!NewAtvice.TeachTrophy[2].achieved && PXSave.instance.NowLevel >= 2) || (NewAtvice.TeachTrophy[2].achieved && !NewAtvice.TeachTrophy[2].collected))
		{
			TeachTask.Open(NewAtvice.TeachTrophy[2].TrophyName, 2);
		}
		// 第四步
		else if ((!NewAtvice.TeachTrophy[3].achieved && PXSave.instance.NowLevel >= 4) || (NewAtvice.TeachTrophy[3].achieved && !NewAtvice.TeachTrophy[3].collected))
		{
			TeachTask.Open(NewAtvice.TeachTrophy[3].TrophyName, 3);
		}
		// 第五步
		else if ((!NewAtvice.TeachTrophy[4].achieved && PXSave.instance.NowLevel >= 9) || (NewAtvice.TeachTrophy[4].achieved && !NewAtvice.TeachTrophy[4].collected))
		{
			TeachTask.Open(NewAtvice.TeachTrophy[4].TrophyName, 4);
		}
		// 第六步
		else if ((!NewAtvice.TeachTrophy[5].achieved && PXSave.instance.NowLevel >= 11) || (NewAtvice.TeachTrophy[5].achieved && !NewAtvice.TeachTrophy[5].collected))
		{
			TeachTask.Open(NewAtvice.TeachTrophy[5].TrophyName, 5);
		}
		// 第七步
		else if ((!NewAtvice.TeachTrophy[6].achieved && PXSave.instance.NowLevel >= 14) || (NewAtvice.TeachTrophy[6].achieved && !NewAtvice.TeachTrophy[6].collected))
		{
			TeachTask.Open(NewAtvice.TeachTrophy[6].TrophyName, 6);
		}
		// 第八步
		else if ((!NewAtvice.TeachTrophy[7].achieved && PXSave.instance.NowLevel >= 14) || (NewAtvice.TeachTrophy[7].achieved && !NewAtvice.TeachTrophy[7].collected))
		{
			TeachTask.Open(NewAtvice.TeachTrophy[7].TrophyName, 7);
		}
		else if (NewAtvice.TeachTrophy[7].collected)
		{
			FinishCheckin();
		}
	}
	
	public void FinishCheckin()
	{
		// When check-in is available, the bulletin and stock flags are reset so both can show
		// again, and the daily boss level follows the current level. Mail then waits for the
		// check-in and shop panels to close; otherwise mail is fetched straight away.
		if(ElbeTix.GameServer.playerInfo.canCheckin)
		{
			PlayerPrefs.SetInt("show", 0);
			PlayerPrefs.SetInt("SolEMStock", 0);
			OpenPanelButton.Open(CheckinPanel);
			PXSave.instance.DailyBossHPLevel = PXSave.instance.NowLevel;
			SoulEquipmentForm.instance.m_DailyNewEranSolEmItem.Clear();
			StartCoroutine(CheckinClose());
			return;
		}
		
		ElbeTix.GameServer.getMail(OnMailReceived);
	}
	
	IEnumerator CheckinClose()
	{
		yield return new WaitWhile(() => CheckinPanel.activeInHierarchy);
		
		FinishTimeLimShop();
	}
	
	//TimeLimitShopPanel
	public void FinishTimeLimShop()
	{
		TimeLimShopPanel.SetActive(true);
		StartCoroutine(TimeLimShopClose());
	}
	
	IEnumerator TimeLimShopClose()
	{
		yield return new WaitWhile(() => TimeLimShopPanel.activeInHierarchy);
		
		ElbeTix.GameServer.getMail(OnMailReceived);
	}
	
	void OnMailReceived(string error, string message)
	{
		Texture2D pic = ElbeTix.GameServer.ProfilePic;
		
		if (pic != null)
		{
			profilePic.mainTexture = pic;
			fbpic.mainTexture = pic;
		}
		
		// The mail panel opens only if a message is unread; MailClose runs either way and simply
		// passes its first wait when the panel stayed closed.
		for (int i = 0; i < ElbeTix.GameServer.Mail.Length; i++)
		{
			if (!ElbeTix.GameServer.Mail[i].isRead)
			{
				OpenPanelButton.Open(MailPanel);
				break;
			}
		}
		
		StartCoroutine(MailClose());
	}
	
	IEnumerator MailClose()
	{
		yield return new WaitWhile(() => MailPanel.activeInHierarchy);

		// SolEMStock stays 1 after the stock panel shows, until FinishCheckin resets it to 0.
		if ((PlayerPrefs.GetInt("SolEMStock")) == 0)
		{
			PlayerPrefs.SetInt("SolEMStock", 1);
			SoulEquipmentStock.OpenUI();
		}
		
		yield return new WaitWhile(() => SoulEquipmentStock.gameObject.activeInHierarchy);

		// The bulletin shows only when the localized "notbulletin" entry exists (its text differs
		// from the key), parses to 1, and the show flag is 0.
		if (TextLocalization.Language.text("notbulletin") != "notbulletin" && (PlayerPrefs.GetInt("show") == 0 && (int.Parse(TextLocalization.Language.text("notbulletin")) == 1)))
		{
			EventPanels.OpenUI();
			yield return new WaitWhile(() => EventPanels.gameObject.activeInHierarchy);
		}
		
		OfflineAttackPanel.Open(PxTapGameControl.instance.m_CashSkillAutoClearanceTime > PXSave.instance.OfflineTime);
		yield return new WaitWhile(() => OfflineAttackPanel.gameObject.activeInHierarchy);

        // From the second reincarnation the hero sheep is created and unlocked once; after its
        // story ends the flag is set and tutorial step 9 runs.
        if (PXSave.instance.ReincarnCount >= 2 && !StoryControl.m_heroSheep)
		{
			PxTapGameControl.instance.m_LevelSceneBG.m_NowBGT.CreateHeroSheep();
			StoryControl.instance.UnlockedHeroSheep();
			
			yield return new WaitWhile(() => StoryControl.GetIsPlayStory);
			
			if (!StoryControl.m_heroSheep)
			{
				StoryControl.m_heroSheep = true;
			}
			
			TeachTask.instance.Step9();
		}
	}

	// Update all HUD
	public void AllUpdateHUD()
	{
		// A call made while an update is pending is dropped, not queued, so at most one UIUpdates
		// runs at a time.
		if (m_isReturn) { return; }
		
		StartCoroutine(UIUpdates());
	}
	
	IEnumerator UIUpdates()
	{
		m_isReturn = true;
		
		yield return new WaitForSeconds(Time.deltaTime);
		
		// Coin
		m_CoinValue[0].text = ACValue.instance.SetString(PXSave.instance.coin);
		// Index 0 of each array is always refreshed, the others only while their menu is open:
		// coin 1 on menu 1, coin 2 on menu 0, gem 1 on menu 3, gem 2 on menu 4, crystal 1 on menu
		// 2.
		if (PxTapGameControl.instance.m_NowMenu == 1) { m_CoinValue[1].text = ACValue.instance.SetString(PXSave.instance.coin); }
		if (PxTapGameControl.instance.m_NowMenu == 0) { m_CoinValue[2].text = ACValue.instance.SetString(PXSave.instance.coin); }

		// Gem
		m_GemValue[0].text = PXSave.instance.gem.ToString("N0");
		if (PxTapGameControl.instance.m_NowMenu == 3) { m_GemValue[1].text = PXSave.instance.gem.ToString("N0"); }
		if (PxTapGameControl.instance.m_NowMenu == 4) { m_GemValue[2].text = PXSave.instance.gem.ToString("N0"); }
		
		// AF
		m_AFValue[0].text = ACValue.instance.SetString(PXSave.instance.TransCrystal);
		if (PxTapGameControl.instance.m_NowMenu == 2) { m_AFValue[1].text = ACValue.instance.SetString(PXSave.instance.TransCrystal); }
		m_AFAllDPS.text = ArtifactForm.instance.GetAllAFDPS() + "%";

		// Damage
		for (int i = 0; i < m_CharacterDMG.Length; i++) { m_CharacterDMG[i].text = ACValue.instance.SetString(HeroForm.instance.GetAllTouchDamage()); }
		for (int i = 0; i < m_PetAllDps.Length; i++) { m_PetAllDps[i].text = ACValue.instance.SetString(PetForm.GetAllDPS()); }

		m_isReturn = false;
	}

	// Send local notification at system
	public void UpdateLocalNotifications()
	{
		// Cancel all notifications
		try {
			SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();
		} catch {
			if (PlayerPrefs.HasKey("AndroidNotificationManagerKey"))
			{
				PlayerPrefs.DeleteKey("AndroidNotificationManagerKey");
			}
			if (PlayerPrefs.HasKey("AndroidNotificationManagerKey_ID"))
			{
				PlayerPrefs.DeleteKey("AndroidNotificationManagerKey_ID");
			}
		}

		// Get a notification
		try
		{
			// Delay is 21600 s minus the time since BuildList[0].cooldown: one hour elapsed gives
			// 18000 s, over six hours gives 1800 s, and a cooldown in the future is capped at
			// 21600 s. Any exception, such as an empty BuildList, skips scheduling.
			double second = 21600.0 - (ElbeTix.GameServer.ServerTime - ElbeTix.GameServer.BuildList[0].cooldown).TotalSeconds;

			if (second > 21600.0)
			{
				second = 21600.0;
			}
			else if (second <= 0.0)
			{
				second = 1800.0;
			}
			SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(TextLocalization.Language.text("gameName"), TextLocalization.Language.text("comeBack"), (int)second);
		}
		catch
		{
		}
	}

	#region Controls

	private void OnApplicationFocus(bool pauseStatus)
	{
		// The parameter is the focus state; inverting it makes true mean focus was lost.
		pauseStatus = !pauseStatus;
		if (pauseStatus)
		{
			// On focus loss time is frozen, and while m_NowBakemono is set the save is written and
			// the battle reported.
			restartInit = true;
			suspendTime = System.DateTime.Now;
			Time.timeScale = 0f;

			if (PxTapGameControl.instance.m_NowBakemono != null)
			{
				PXSave.save(true);
				PxTapGameControl.instance.BeforeReportBattle();
			}
		}
		else
		{
			// restartInit stays false until focus has been lost once, so the first focus event at
			// start-up does nothing.
			if (restartInit == false)
			{
				return;
			}
			
			double suspendTimeAll = (System.DateTime.Now - suspendTime).TotalMinutes;
			
			Time.timeScale = 1f;

			// An absence longer than 15 minutes, e.g. 20, reloads the game; shorter ones just
			// resume time.
			if(suspendTimeAll > 15)
			{
				Restart();
			}
		}
	}

	public void Logout()
	{
		// A googleID or fbID longer than one character selects the confirmLogout message,
		// otherwise confirmLogout2.
		if (ElbeTix.GameServer.playerInfo.googleID.Length > 1 || ElbeTix.GameServer.playerInfo.fbID.Length > 1)
		{
			ConfirmationWindow.Create(TextLocalization.Language.text("confirmLogout"), OnConfirmLogout);
		}
		else
		{
			ConfirmationWindow.Create(TextLocalization.Language.text("confirmLogout2"), OnConfirmLogout);
		}
	}

	void OnConfirmLogout(bool confirm)
	{
		if (confirm)
		{
			if (PlayerPrefs.HasKey("log"))
			{
				PlayerPrefs.DeleteKey("log");
			}

			PxTapGameControl.instance.m_LevelBakemono.Logout();
			if (PxTapGameControl.instance.m_NowBakemono != null)
			{
				PxTapGameControl.instance.m_NowBakemono.Close();
			}

			// Static equipment objects, counts and lists are cleared by hand because static fields
			// outlive the scene reload in Restart.
			if (HeroForm.m_EMObj.Length > 0)
			{
				for (int i = 0; i < HeroForm.m_EMObj.Length; i++)
				{
					if (HeroForm.m_EMObj[i] != null)
					{
						Destroy(HeroForm.m_EMObj[i].gameObject);
					}
				}
			}
			HeroForm.m_EMCount = 0;
			HeroForm.m_EMAxx.Clear();
			HeroForm.m_EMAxX.Clear();
			HeroForm.m_EMAxY.Clear();

			if (SoulEquipmentForm.m_SolEMObj.Length > 0)
			{
				for (int i = 0; i < SoulEquipmentForm.m_SolEMObj.Length; i++)
				{
					if (SoulEquipmentForm.m_SolEMObj[i] != null)
					{
						Destroy(SoulEquipmentForm.m_SolEMObj[i].gameObject);
					}
				}
			}
			SoulEquipmentForm.m_SolEmMapCount = 0;
			SoulEquipmentForm.m_SolEMAxx.Clear();
            
			SoulEquipmentForm.instance.m_DailyNewEranSolEmItem.Clear();
			SoulEquipmentForm.instance.m_NewSolEmItem.Clear();
			
			PlayerPrefs.DeleteKey("data");
			PlayerPrefs.DeleteAll();
			
			Restart();
		}
	}
	
	void Restart()
	{
		PXSave.Reset();
		ElbeTix.GameServer.Release();
		TextEffect.Release();
		Resources.UnloadUnusedAssets();
		// Deactivating the HUD stops its coroutines before the loading scene is loaded
		// asynchronously.
		gameObject.SetActive(false);
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("loading");
	}

	#endregion
}
