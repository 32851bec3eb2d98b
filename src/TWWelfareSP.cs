/*
 * Four NGUI components that raise "new" badges and settle rewards earned while the player was
 * away. NewAtvice filters the server's trophy and daily lists by name prefix into static arrays at
 * Start. Its static CheckAtvice then lights a badge and plays a sound for any achieved but
 * uncollected entry, or for a friend with zero friendship, unless the matching panel is open.
 * NewMail fetches mail and badges unread mail. OfflineAttack.Init spends the offline damage budget
 * on a simulated run of stages, writes the reached stage back to the save and keeps totals in
 * fields that Open later shows and reports. OfflineCoin prices pet-only kills for offline time
 * outside the auto-clearance window.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;

public class NewAtvice : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the static CheckAtvice reaches the panels and masks through it, so it needs
    /// Awake to have run.
    /// </summary>
    public static NewAtvice instance;


    public GameObject m_TrophyBtn;
    public GameObject m_TrophyPanel;
    public UISprite m_NewTrophyMask;


    public GameObject m_DailyBtn;
    public GameObject m_DailyPanel;
    public UISprite m_NewDailyMask;


    public GameObject m_FriendBtn;
    public GameObject m_FriendPanel;
    public UISprite m_NewFriendMask;

    /// <summary>
    /// Filled in Start and read by CheckAtvice, so a CheckAtvice call before Start finds these
    /// arrays null.
    /// </summary>
    public static ElbeTix.Trophy[] Trophy;

    public static ElbeTix.Trophy[] TeachTrophy;

    public static ElbeTix.DailyMission[] Daily;

    public static ElbeTix.DailyMission[] VIPTrophy;

    void Awake()
    {
        instance = this;
        UIEventListener.Get(m_TrophyBtn).onClick = OnOpenTrophyClick;
        UIEventListener.Get(m_DailyBtn).onClick = OnOpenDailyClick;
        UIEventListener.Get(m_FriendBtn).onClick = OnOpenFriendClick;
    }

    
    
    // Use this for initialization
    void Start()
    {
        // Each filter reads the first two characters of the name, so every server name must be at
        // least two characters long or the indexer throws.
        Trophy = ElbeTix.GameServer.Trophy.Where(x => x.TrophyName[0] == 'M' && x.TrophyName[1] == '1').ToArray();
        TeachTrophy = ElbeTix.GameServer.Trophy.Where(x => x.TrophyName[0] == 'M' && x.TrophyName[1] == '8').ToArray();
        Daily = ElbeTix.GameServer.Daily.Where(x => x.TrophyName[0] == 'D' && x.TrophyName[1] == '1').ToArray();
        VIPTrophy = ElbeTix.GameServer.Daily.Where(x => x.TrophyName[0] == 'D' && x.TrophyName[1] == 'V').ToArray();
        CheckAtvice();
        // Needs at least one entry with the "DV" prefix. VIP is shown when that first entry is
        // achieved or collected.
        if (VIPTrophy[0].achieved || VIPTrophy[0].collected)
        {
            for (int i = 0; i < PxTapGameControl.instance.m_VipIcon.Length; i++)
            {
                PxTapGameControl.instance.m_VipIcon[i].SetActive(true);
            }
            PXSave.instance.isVIP = 1;
        }
        else
        {
            for (int i = 0; i < PxTapGameControl.instance.m_VipIcon.Length; i++)
            {
                PxTapGameControl.instance.m_VipIcon[i].SetActive(false);
            }
            // Only a negative isVIP is raised to 0; an existing positive value is kept even though
            // the icons are hidden.
            PXSave.instance.isVIP = Mathf.Max(PXSave.instance.isVIP, 0);
        }
    }


    void OnOpenFriendClick(GameObject go)
    {
        // The badge is cleared as the panel opens, and CheckAtvice stops its scan while the panel
        // is active, so the badge stays off while the player is looking.
        m_NewFriendMask.SetActive(false);
        m_FriendPanel.SetActive(true);
    }

    void OnOpenTrophyClick(GameObject i_go)
    {
        m_NewTrophyMask.SetActive(false);
        m_TrophyPanel.SetActive(true);
    }


    void OnOpenDailyClick(GameObject i_go)
    {
        m_NewDailyMask.SetActive(false);
        m_DailyPanel.SetActive(true);
    }

    /// <summary>
    /// Reads TeachTrophy[7], so at least eight "M8" entries must exist; until that one is collected
    /// no badge is raised at all.
    /// </summary>
    public static void CheckAtvice()
    {
        //是否为教程
        if(!TeachTrophy[7].collected)
        {
            return;
        }
        for (int i = 0; i < Daily.Length; i++)
        {
            // Scans for the first pending daily. If the badge is already visible the inner test
            // fails and the scan runs on without sound, so the sound plays only when the badge
            // turns on. Example: entries 2 and 5 pending and the badge hidden, then at i = 2 it
            // shows, plays and stops.
            if (Daily[i].achieved && !Daily[i].collected)
            {
                if (instance.m_DailyPanel.activeInHierarchy)
                    break;
                if (!instance.m_NewDailyMask.gameObject.activeInHierarchy)
                {
                    instance.m_NewDailyMask.SetActive(true);
                    DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("NewTask");
                    break;
                }

            }
        }

        // Same rule as the daily scan, applied to the "M1" trophies and the trophy badge.
        for (int i = 0; i < Trophy.Length; i++)
        {
            if (Trophy[i].achieved && !Trophy[i].collected)
            {
                if (instance.m_TrophyPanel.activeInHierarchy)
                    break;
                if (!instance.m_NewTrophyMask.gameObject.activeInHierarchy)
                {
                    instance.m_NewTrophyMask.SetActive(true);
                    DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("NewTask");
                    break;
                }

            }
        }

        // Unlike the two loops above, this loop does not check whether the badge is already
        // visible. Each call that finds a zero-friendship friend plays the sound again. An empty
        // friend list leaves the badge unchanged.
        for (int i = 0; i < ElbeTix.GameServer.FriendList.Length; i++)
        {
            if (instance.m_FriendPanel.activeInHierarchy)
                break;
            if (ElbeTix.GameServer.FriendList[i].friendship == 0)
            {
                instance.m_NewFriendMask.SetActive(true);
                DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("NewMail");
                break;
            }
        }
    }
}
public class NewMail : MonoBehaviour
{
    public static NewMail instance;

    public UISprite m_NewMailMask;

    public GameObject m_MailPanel;

	void Awake()
	{
		
		instance = this;
	}

    /// <summary>
    /// NGUI sends OnPress(true) on press and OnPress(false) on release; the badge is hidden only on
    /// release.
    /// </summary>
    void OnPress(bool pressed)
    {
        if (pressed)
            return;
        m_NewMailMask.SetActive(false);
    }

    public static void CheckMail()
    {
        // Asynchronous: the result arrives in OnMailUpdate, which ignores the error and message
        // arguments and reads GameServer.Mail directly.
        ElbeTix.GameServer.getMail(OnMailUpdate);
    }

    public static void OnMailUpdate(string error, string message)
    {
        // When nothing is unread the badge is left as it is, so only opening the mail object
        // clears it.
        if (IsMailNoRead())
        {

            if (instance.m_MailPanel.activeInHierarchy)
            {
                instance.m_NewMailMask.SetActive(false);
                // Deactivating and reactivating the open panel makes Unity send its components
                // OnDisable and then OnEnable, re-running any set-up they do on enable.
                instance.m_MailPanel.SetActive(false);
                instance.m_MailPanel.SetActive(true);
            }
            else
            {
                instance.m_NewMailMask.SetActive(IsMailNoRead());
                if (IsMailNoRead())
                    DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("NewMail");

            }
        }
    }


    /// <summary>
    /// Linear scan; an empty Mail array yields false.
    /// </summary>
    private static bool IsMailNoRead()
    {
        for (int i = 0; i < ElbeTix.GameServer.Mail.Length; i++)
        {
            if (!ElbeTix.GameServer.Mail[i].isRead)
            {
                return true;
            }
        }
        return false;
    }
}
public class OfflineAttack : MonoBehaviour
{
    public UILabel m_LevelUpCount;
    public UILabel m_GetCoinTxt;
    public UILabel m_GetTransCrystalTxt;
    public UILabel m_LevelUpTxt;

    public GameObject m_CollectBtn;

    public GameObject m_CoinObj;
    public GameObject m_TransCrystalObj;

    public GameObject[] m_ItemObj;
    public GameObject[] m_ItemTxt;
    /// <summary>
    /// Level and point values are zero-based stage indexes and kill counts within the stage. Open
    /// shows levels plus one.
    /// </summary>
    int m_OldLevel = 0;
    int m_NowLevel=0;
    int m_NowPoint = 0;
    int m_NowPointMax = 0;
    int m_KillBakemono = 0;
    /// <summary>
    /// Starts at 0, so the first pass of the while loop always runs when the damage budget is
    /// non-negative.
    /// </summary>
    double m_NowBakemonoHP = 0;
    double m_NowBakemonoMoney = 0;
    double m_NowOfflineDPS = 0;
    double m_AllOfflineDamage = 0;
    double m_GetCoin = 0;
    double m_GetTransCrystal = 0;
    public void Init()
    {
        // Simulates only when auto clearance was still running at the moment the player went
        // offline. The span ends at the earlier of server time and clearance end. Example: offline
        // 10:00, clearance end 12:00, server 11:00 gives 3600 s; server 13:00 gives 7200 s.
        if (PxTapGameControl.instance.m_CashSkillAutoClearanceTime < PXSave.instance.OfflineTime)
            return;
        int offtime = 0;
		if(PxTapGameControl.instance.m_CashSkillAutoClearanceTime > ElbeTix.GameServer.ServerTime)
		{
        	offtime = (int)ElbeTix.GameServer.ServerTime.Subtract(PXSave.instance.OfflineTime).TotalSeconds;
		}
		else
		{
			offtime = (int)PxTapGameControl.instance.m_CashSkillAutoClearanceTime.Subtract(PXSave.instance.OfflineTime).TotalSeconds;
		}

        int tmp = 0;
        // Sums a percentage from every owned artifact: data column 5 plus (owned level from column
        // 2 plus equipment bonus points minus 1) times column 7. Entries whose column 3 is 9000 or
        // more also add the hero buff. Example: 10 + (3 - 1) * 5 = 20, and with m_AFAddDPS_On 50
        // this gives 30.
        for (int i = 0; i < ArtifactForm.instance.GetAFHaveCount(); i++)
        {
            int point = 0;
            if (int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 3)) < 9000)
            {
                point = int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 5)) + (int.Parse(ArtifactForm.instance.GetAFHave(i, 2)) + EquipmentForm.instance.m_AFPoints[i] + EquipmentForm.instance.m_AllAFPoints - 1) * int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 7));
            }
            else
            {
                point = int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 5)) + (int.Parse(ArtifactForm.instance.GetAFHave(i, 2)) + EquipmentForm.instance.m_AFPoints[i] + EquipmentForm.instance.m_AllAFPoints + HeroForm.instance.m_ChangeBuffAFLeveUp - 1) * int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 7));
            }
            tmp += (int)(point * (1 + ArtifactForm.instance.m_AFAddDPS_On / 100f));
        }

        // Every bonus is a percentage turned into a factor 1 + x/100, and the factors multiply.
        double dpsPercent = (1 + PetForm.GetPetSkillAllAtk() / 100f) * (1 + PetForm.instance.m_DDMGpasu / 100f);
        double nowArtifactDPS = (1 + tmp / 100f) * (1 + ArtifactForm.instance.m_TouchDamage / 100f);
        double tmpDam2 = (1 + (((int)EquipmentForm.GetAllDamage() + (int)SoulEquipmentForm.GetAllDamage()) / 100f)) * (1.0f + ((int)EquipmentForm.GetTouchDamage() + (int)SoulEquipmentForm.GetTouchDamage()) / 100f);
        // Hero part is level * 1.05^level times all factors; pets add their DPS plus their skill
        // percentage of it. Example: level 10 with every factor 1 gives about 10 * 1.629 = 16.29.
        m_NowOfflineDPS =
            (float)HeroForm.instance.m_CharacterLV *
            System.Math.Pow(1.05f, (float)HeroForm.instance.m_CharacterLV) * dpsPercent * nowArtifactDPS * tmpDam2
            + PetForm.GetAllDPS() * (PetForm.GetPetSkillDMGPasu() / 100f) + PetForm.GetAllDPS(); ;

        m_AllOfflineDamage = m_NowOfflineDPS * offtime;
        m_OldLevel = (int)PXSave.instance.NowLevel;
        m_NowLevel = (int)PXSave.instance.NowLevel;
        m_NowPoint = (int)PxTapGameControl.instance.m_LevelPoint;
        // Kills needed before the boss appears; for example m_Level_SD 250 gives 10 - 2 = 8.
        m_NowPointMax = 10 - (int)(ArtifactForm.instance.m_Level_SD / 100f);
		// The condition compares against the previous monster's HP; the new monster's HP is
		// computed inside the loop, and the check after the subtraction decides whether it dies.
		while(m_AllOfflineDamage >= m_NowBakemonoHP)
        {//當傷害值大於等於怪物血量時
            //哥布林或が物（０＝普通、１＝怪物、２＝ボス）
            int monsteTyoe=0;
            if (m_NowPoint >= m_NowPointMax)
            {
                monsteTyoe = 2;
                m_NowPoint = m_NowPointMax;
            }
            else
            {
                monsteTyoe = 0;
            }
            // Range(1, 101) yields 1 to 100, so m_MoneyShow 50 gives a 3% chance. The money
            // monster appears only on non-boss turns after stage 10.
            if (UnityEngine.Random.Range(1, 101) <= 2f * (1 + (ArtifactForm.instance.m_MoneyShow / 100f)) && monsteTyoe != 2 && m_NowLevel > 10)
            {
                monsteTyoe = 1;
            }
            // With n = stage + 1, HP is 18.5 * 1.57^min(n, 156) * 1.17^max(0, n - 156); stage 0
            // gives 29.045.
            m_NowBakemonoHP = 18.5
                * Math.Pow(1.57,Mathf.Min(m_NowLevel + 1, 156))
                * System.Math.Pow(1.17, Mathf.Max(0, m_NowLevel + 1 - 156));
            if(monsteTyoe == 2)
            {
                // The boss multiplier cycles every five stages: n ending in 0 or 5 multiplies by
                // 10, 1/6 by 2, 2/7 by 4, 3/8 by 6 and 4/9 by 7. m_BossHP_SD then removes its
                // percentage. Example: n = 15 with 20 gives ×8.
                switch((m_NowLevel + 1) % 10)
                {
                case 0:
                    m_NowBakemonoHP = m_NowBakemonoHP * 10 * (1 - ArtifactForm.instance.m_BossHP_SD / 100f);
                    break;
                case 1:
                    m_NowBakemonoHP = m_NowBakemonoHP * 2 * (1 - ArtifactForm.instance.m_BossHP_SD / 100f);
                    break;
                case 2:
                    m_NowBakemonoHP = m_NowBakemonoHP * 4 * (1 - ArtifactForm.instance.m_BossHP_SD / 100f);
                    break;
                case 3:
				    m_NowBakemonoHP = m_NowBakemonoHP * 6 * (1- ArtifactForm.instance.m_BossHP_SD / 100f);
                    break;
                case 4:
                    m_NowBakemonoHP = m_NowBakemonoHP * 7 * (1 - ArtifactForm.instance.m_BossHP_SD / 100f);
                    break;
                case 5:
                    m_NowBakemonoHP = m_NowBakemonoHP * 10 * (1 - ArtifactForm.instance.m_BossHP_SD / 100f);
                    break;
                case 6:
                    m_NowBakemonoHP = m_NowBakemonoHP * 2 * (1 - ArtifactForm.instance.m_BossHP_SD / 100f);
                    break;
                case 7:
                    m_NowBakemonoHP = m_NowBakemonoHP * 4 * (1 - ArtifactForm.instance.m_BossHP_SD / 100f);
                    break;
                case 8:
                    m_NowBakemonoHP = m_NowBakemonoHP * 6 * (1 - ArtifactForm.instance.m_BossHP_SD / 100f);
                    break;
                case 9:
                    m_NowBakemonoHP = m_NowBakemonoHP * 7 * (1 - ArtifactForm.instance.m_BossHP_SD / 100f);
                    break;
                }
            }

            switch(monsteTyoe)
            {
            case 0:
                //金幣暴擊
			    if(UnityEngine.Random.Range(10,10001) / 100 <= ArtifactForm.instance.m_AF10Coin_Ordinary)
			    {
				    m_NowBakemonoMoney = 
					    System.Math.Ceiling(
						    m_NowBakemonoHP * 
						    10 *
						    (0.020 + 0.00045 * Mathf.Min(m_NowLevel +1 ,150))
					    )
					    * (1 +
						    (ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Ordinary + EquipmentForm.GetAddCoin() + SoulEquipmentForm.GetAddCoin()+ HeroForm.instance.m_AddCoinServerBuff) / 100d
					    );
			    }
			    else
			    {
				    // Coin is ceil(HP * (0.02 + 0.00045 * min(n, 150))) times the bonus factor; at
				    // stage 0 this is ceil(0.594) = 1.
				    m_NowBakemonoMoney = 
					    System.Math.Ceiling(
						    m_NowBakemonoHP * 
						    (0.020 + 0.00045 * Mathf.Min(m_NowLevel +1 ,150))
					    )
					    * (1 +
						    (ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Ordinary + EquipmentForm.GetAddCoin() + SoulEquipmentForm.GetAddCoin() + HeroForm.instance.m_AddCoinServerBuff)/ 100d
					    );
			    }
                break;
            case 1:
		        // The money monster always pays the tenfold amount and uses its own bonus set,
		        // including the pet skill and the equipment money bonus.
		        m_NowBakemonoMoney = 
			        System.Math.Ceiling(
				      m_NowBakemonoHP  * 
				      10 * (0.020 + 0.00045 * Mathf.Min(m_NowLevel +1 ,150))
			        )
			        * (1 +
				        (ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Money + PetForm.GetPetSkillMoneyCoin() + EquipmentForm.GetAddCoin() + SoulEquipmentForm.GetAddCoin() + EquipmentForm.GetMoneyCoin() + SoulEquipmentForm.GetMoneyCoin() + HeroForm.instance.m_AddCoinServerBuff)/ 100d
			        );
                break;
            case 2:
                m_NowBakemonoMoney = 
				    System.Math.Ceiling(
					    m_NowBakemonoHP *
					    (0.020 + 0.00045 * Mathf.Min(m_NowLevel +1 ,150))
				    )
				    * (1 +
					    (ArtifactForm.instance.m_AFAddCoin_On + ArtifactForm.instance.m_AFAddCoin_Boss + EquipmentForm.GetAddCoin() + SoulEquipmentForm.GetAddCoin()+ HeroForm.instance.m_AddCoinServerBuff) / 100d
				    );
                break;
            }

            if (monsteTyoe == 2)
            {
                // A boss must fall within 30 s, stretched by m_BossTime_AD percent, of current
                // DPS. Otherwise the run stops at that boss with the remaining budget unspent.
                if(m_NowOfflineDPS * 30 * (1 + ArtifactForm.instance.m_BossTime_AD / 100f) >= m_NowBakemonoHP)
                {
                    m_AllOfflineDamage -= m_NowBakemonoHP;
                }
                else
                {//時間不足
                    break;
                }
            }
            else
            {
                m_AllOfflineDamage -= m_NowBakemonoHP;
            }
            // A negative budget means the monster just priced could not be killed, so it earns
            // nothing and the loop ends.
            if (m_AllOfflineDamage >= 0)
            {
                m_GetCoin += m_NowBakemonoMoney;
                m_KillBakemono += 1;
                // Bosses on stages 79, 89, 99 and so on (shown as 80, 90, 100) each add one
                // crystal.
                if(m_NowLevel >= 79 && (m_NowLevel - 79) % 10 == 0 && monsteTyoe == 2)
                    m_GetTransCrystal += 1;
                // Killing the boss (point at max) advances the stage and resets the point. At the
                // cap of 3499 each kill resets the point to 0, so with a positive m_NowPointMax
                // only normal and money monsters follow.
                if(m_NowPoint >= m_NowPointMax && m_NowLevel < 3499)
                {
                    m_NowLevel++;
                    m_NowPoint = 0;
                }
                else if(m_NowPoint < m_NowPointMax && m_NowLevel < 3499)
                {
                    m_NowPoint += 1;
                }
                else
                {
                    m_NowLevel = 3499;
                    m_NowPoint = 0;
                }
            }
            else
                break;
        }

        // Only the stage and point are written back here; coin and crystal totals stay in fields
        // for Open.
        PXSave.instance.NowLevel = m_NowLevel;
        PxTapGameControl.instance.m_LevelPoint = m_NowPoint;
        

    }
    void Awake()
    {
        UIEventListener.Get(m_CollectBtn).onClick = OnCollect;
    }
    
    /// <summary>
    /// Shows what Init computed, so Init must run first. It also starts a server chain: coin
    /// report, then OnGetGoin sends crystals, then OnGetTC saves.
    /// </summary>
    public void Open(bool i_Active)
    {
        if (!i_Active)
            return;

        m_LevelUpCount.text = TextLocalization.Language.text("cohtap111a").Replace("[killbakemono]", "[AA7090][b]" + m_KillBakemono + "[/b][-]");
        m_GetCoinTxt.text = ACValue.instance.SetString(m_GetCoin);
        m_GetTransCrystalTxt.text = ACValue.instance.SetString(m_GetTransCrystal);
        m_LevelUpTxt.text = m_KillBakemono>0?TextLocalization.Language.text("cohtap111").Replace("[oldlevel]", (m_OldLevel + 1).ToString()).Replace("[newlevel]", (m_NowLevel + 1).ToString()):TextLocalization.Language.text("cohtap111b");

        ElbeTix.GameServer.statsQuery(new ElbeTix.StatsQuery(ElbeTix.StatsAction.earn, "coin", m_GetCoin), OnGetGoin);



        // The first row's world positions are captured as slide targets before every row is parked
        // off-screen (items at local x -500, texts at x 1000) and made transparent.
        Vector3 tmpObjPos = m_ItemObj[0].transform.position;
        Vector3 tmpTextPos = m_ItemTxt[0].transform.position;
        for(int i=0;i<m_ItemObj.Length;i++)
        {
            m_ItemObj[i].GetComponent<UISprite>().SetColor(new Color(1, 1, 1, 0));
            m_ItemObj[i].transform.localPosition = new Vector3(-500, m_ItemObj[i].transform.localPosition.y, 0);
        }
        for (int i = 0; i < m_ItemTxt.Length; i++)
        {
            m_ItemTxt[i].GetComponent<UILabel>().SetColor(new Color(1, 1, 1, 0));
            m_ItemTxt[i].transform.localPosition = new Vector3(1000, m_ItemTxt[i].transform.localPosition.y, 0);
        }

        // The object is activated first because Unity cannot start a coroutine on an inactive
        // GameObject.
        gameObject.SetActive(true);
        StartCoroutine(Show(tmpObjPos, tmpTextPos));

    }
    void OnGetGoin(string err, string message)
    {
        // Any failure shows a notice and ends the chain, so the save and battle report in OnGetTC
        // are skipped.
        if (err != null)
        {
            TextEffect.Notice(TextLocalization.Language.text("reportFail"));
            return;
        }
        ElbeTix.GameServer.statsQuery(new ElbeTix.StatsQuery(ElbeTix.StatsAction.earn, "TransCrystal", m_GetTransCrystal), OnGetTC);
    }
    void OnGetTC(string err, string message)
    {
        if (err != null)
        {
            TextEffect.Notice(TextLocalization.Language.text("reportFail"));
            return;
        }
        PXSave.save(true);
        PxTapGameControl.instance.BeforeReportBattle();
    }
    /// <summary>
    /// Needs at least three item objects and two text labels. Rows appear in turn, each sliding for
    /// 0.3 s while its alpha rises in ten steps 0.03 s apart. The level-up text animation plays
    /// last.
    /// </summary>
    IEnumerator Show(Vector3 i_obj,Vector3 i_txt)
    {
        
        m_LevelUpCount.SetActive(true);
        m_ItemObj[0].MoveTo(new Vector3(i_obj.x, m_ItemObj[0].transform.position.y), 0.3f);
        for (float j = 0; j < 1; j = j + .1f)
        {
            m_ItemObj[0].GetComponent<UISprite>().SetColor(new Color(1,1,1,j));
            yield return new WaitForSeconds(.03f);
        }
        m_ItemTxt[0].MoveTo(new Vector3(i_txt.x, m_ItemTxt[0].transform.position.y), 0.3f);
        for (float j = 0; j < 1; j = j + .1f)
        {
            m_ItemTxt[0].GetComponent<UILabel>().SetColor(new Color(1, 1, 1, j));
            yield return new WaitForSeconds(.03f);
        }


        m_ItemObj[1].MoveTo(new Vector3(i_obj.x, m_ItemObj[1].transform.position.y), 0.3f);
        for (float j = 0; j < 1; j = j + .1f)
        {
            m_ItemObj[1].GetComponent<UISprite>().SetColor(new Color(1, 1, 1, j));
            yield return new WaitForSeconds(.03f);
        }
        m_ItemTxt[1].MoveTo(new Vector3(i_txt.x, m_ItemTxt[1].transform.position.y), 0.3f);
        for (float j = 0; j < 1; j = j + .1f)
        {
            m_ItemTxt[1].GetComponent<UILabel>().SetColor(new Color(1, 1, 1, j));
            yield return new WaitForSeconds(.03f);
        }

        m_ItemObj[2].MoveTo(new Vector3(i_obj.x, m_ItemObj[2].transform.position.y), 0.3f);
        for (float j = 0; j < 1; j = j + .1f)
        {
            m_ItemObj[2].GetComponent<UISprite>().SetColor(new Color(1, 1, 1, j));
            yield return new WaitForSeconds(.03f);
        }

        m_LevelUpCount.GetComponent<TextFx.TextFxNGUI>().AnimationManager.PlayAnimation(0f, 0);

    }
    void OnCollect(GameObject i_go)
    {
        if(m_GetCoin > 0)
            DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("OffCoin");
        // Limits only the number of sprayed sprites; the full amount is still passed. Example: 12
        // coins give 12 sprites, 500 coins give 15, and crystals cap at 10.
        int tmpNum = m_GetCoin < 20 ? (int)m_GetCoin : 15;
        if (m_GetCoin > 0)
            SprayCGValue.instance.SetCoin(tmpNum, m_GetCoin, m_CoinObj.transform.position);
        tmpNum = m_GetTransCrystal < 10 ? (int)m_GetTransCrystal : 10;
        if (m_GetTransCrystal > 0)
            SprayCGValue.instance.SetTC(tmpNum, m_GetTransCrystal, m_TransCrystalObj.transform.position);
        gameObject.SetActive(false);
    }
}
public class OfflineCoin : MonoBehaviour 
{
    double m_OfflineMoney = 0;
	// Use this for initialization
	void Start () 
	{
        UIEventListener.Get(gameObject).onClick = Receive;
        // Prices one normal monster at the current stage with the same HP and coin formulas as
        // OfflineAttack. Only pet DPS and the m_AFAddCoin_On bonus are used.
        double bakemonoHP =  18.5
            * Math.Pow(1.57f, Mathf.Min(PXSave.instance.NowLevel + 1f, 156f))
            * System.Math.Pow(1.17f, Mathf.Max(0f, PXSave.instance.NowLevel + 1f - 156f));
        double bakemonoMoney =
            System.Math.Ceiling(
                bakemonoHP *
                (0.02f + 0.00045f * Mathf.Min((float)PXSave.instance.NowLevel + 1f, 150f))
            );
        double picoDPS = PetForm.GetAllDPS();
        TimeSpan tmpspan = new TimeSpan();
        // Complements OfflineAttack.Init: time inside auto clearance is left to that simulation.
        // Clearance still running gives a zero span, and clearance ending during the absence pays
        // only the time after it. When the times are equal no branch matches and the span stays
        // zero.
        if(PxTapGameControl.instance.m_CashSkillAutoClearanceTime < PXSave.instance.OfflineTime)
        {
            tmpspan = ElbeTix.GameServer.ServerTime.Subtract(PXSave.instance.OfflineTime);
        }
        else if(PxTapGameControl.instance.m_CashSkillAutoClearanceTime > PXSave.instance.OfflineTime && PxTapGameControl.instance.m_CashSkillAutoClearanceTime > ElbeTix.GameServer.ServerTime)
        {
            tmpspan = PXSave.instance.OfflineTime.Subtract(PXSave.instance.OfflineTime);
        }
        else if(PxTapGameControl.instance.m_CashSkillAutoClearanceTime > PXSave.instance.OfflineTime && PxTapGameControl.instance.m_CashSkillAutoClearanceTime < ElbeTix.GameServer.ServerTime)
        {
            tmpspan = ElbeTix.GameServer.ServerTime.Subtract(PxTapGameControl.instance.m_CashSkillAutoClearanceTime);
        }
		// Kills are floor(seconds capped at 259200 / max(HP / DPS, 1)), so at most one per second.
		// Example: HP 29.045, DPS 10 and 3600 s give 1241 kills. Zero pet DPS makes the divisor
		// infinite and the result 0.
		m_OfflineMoney = System.Math.Ceiling(System.Math.Floor(System.Math.Min(tmpspan.TotalSeconds, 259200) / System.Math.Max(bakemonoHP / picoDPS, 1)) * bakemonoMoney  * (1 + ArtifactForm.instance.m_AFAddCoin_On / 100f));
        // Hides the button when nothing is earned.
        if (m_OfflineMoney <= 0)
            gameObject.SetActive(false);
	}
    void Receive(GameObject i_go)
    {
        int tmpCoin = 0;
        // Caps the sprayed sprites at 10, while the full amount is credited and shown in the
        // notice.
        tmpCoin = m_OfflineMoney < 10 ? (int)m_OfflineMoney : 10;
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("OffCoin");
        SprayCGValue.instance.SetCoin(tmpCoin, m_OfflineMoney, transform.position);
        TextEffect.Notice(TextLocalization.Language.text("cohtap126") + " " + ACValue.instance.SetString(m_OfflineMoney) + " " + TextLocalization.Language.text("coin"));
        gameObject.SetActive(false);
    }
}
