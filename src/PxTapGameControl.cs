/*
 * Drives the main tap-game screen as a Unity component that publishes itself through the static
 * instance field. Awake wires the menu buttons and hides the play UI, then initializes the
 * background, spawns the pets and registers the pooled effects. Each frame, Update reads input and
 * counts down a pending save. It also refreshes the DPS label and eases the orthographic camera
 * toward a zoom target while scaling the monster HP bar to match. It then runs the timers of the
 * continuous-touch and slide attack systems. The five menu handlers share m_NowMenu and the
 * features panel's active state, and use them to switch sub-panels or to show and hide the panel.
 */
using UnityEngine;
using PxWXServices;
using System.Collections;
using System;
using ControllerValue;
using GameSecurity;


//主遊戲頁面的控制，遊戲各個功能可以從這邊進行調用

public partial class PxTapGameControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it stays null until this component has woken; if several copies wake,
    /// the last one to run Awake is kept.
    /// </summary>
    public static PxTapGameControl instance = null;

    //點擊效果
    private bool toSave = false;
    [HideInInspector]
    private float m_WaitTime = 0.2f;

    //怪物計時(血量計算用)
    private float m_TouchTime = 0f;

    //看廣告
    public bool m_isReward = true; //是否看廣告給予獎勵  True是 False不是
    /// <summary>
    /// Menu handlers compare Random.Range(0, 100), which yields 0 to 99, against
    /// m_NotAdProbability. With the default of -1 that test never passes, so no ad is shown. A
    /// value of 10 would give a 10% chance per menu switch, and only when PXSave's NowLevel is
    /// above m_NotAdLevel and isVIP is 0.
    /// </summary>
    private float m_saveWaitTime = 30f;
    private int m_NotAdLevel = 10;
    private int m_NotAdProbability = -1;

    //點擊特效尺寸
    public float m_MoneyBossShow = 2f; //怪物爆金幣時，前面點擊效果跳出的金幣英文大小

    public LevelBakemono m_LevelBakemono;
    public FlyReward[] m_FlyReward;
    public Bakemono m_NowBakemono;//怪物類別記憶體防止錯誤
    public Bakemono m_NotKillBoss; //區分Boss是否有被打掉才可以往下個關卡前進


    public safeDouble m_BakemonoHpX = (safeDouble)1d;
    public safeDouble m_BakemonoHpY = (safeDouble)1d;
    public safeDouble m_BakemonoHpZ = (safeDouble)1d;

    public safeDouble m_BakemonoMyX = (safeDouble)1d;
    public safeDouble m_BakemonoMyY = (safeDouble)1d;
    public safeDouble m_BakemonoMyZ = (safeDouble)1d;

    public double m_BossMoney;  //怪物死亡金幣
    /// <summary>
    /// Counted down in Update only while toSave is true; when it reaches zero PXSave.save runs once
    /// and toSave is cleared.
    /// </summary>
    private float saveTimer = 0;//儲存存檔
    public double m_BossHP; //Boss血量
    public int m_Character = -1;//綁定主角編號(用於確認不同種主角)
    public safeInt m_LevelPoint = (safeInt)0;//計錄關卡數字
    public safeInt m_LevelPointMax = (safeInt)10;//等級進度
    public float m_Crit = 0.02f; //每次出手的爆擊機率加成
    public float m_CritDamage = 10f;//每次出手的爆擊傷害加成

    public float m_TouchCoin;//點擊獲取金幣數字

    public bool m_DoubleRewards; //金幣 金錠加倍
    public DateTime m_DoubleRewardsOverTime;

    public DateTime m_CashSkillTouchOverTime;
    public DateTime m_CashSkillPetNotDeathOverTime;
    public DateTime m_CashSkillBakemonoTonTonOverTime;
    public DateTime m_CashSkillAutoClearanceTime;
    public bool m_isCashSkill1;
    public bool m_isCashSkill2;

    //强化武器，使用的道具数量
    public safeInt m_ItemPetUPWeapon;
    public safeInt m_ItemCashItem01;
    public safeInt m_ItemCashItem02;
    public safeInt m_ItemCashItem03;
    public safeInt m_ItemCashItem04;
    public safeInt m_ItemCashItem05;
    public safeInt m_ItemCashItem06;
    public safeInt m_ItemCashItem07;

    //新攻擊系統 連續觸碰
    public safeInt m_NewAttackTouchCount = (safeInt)0;
    public safeFloat m_NewAttackTouchResetTime = (safeFloat)0f;
    public safeInt m_NewAttackTouchEffectMax = (safeInt)0;

    //新攻擊系統 範圍攻擊
    public safeFloat m_NewAttackSlideResetTime = (safeFloat)0f;
    public safeInt m_NewAttackSlideEffectMax = (safeInt)0;
    public safeInt m_NewAttackSlideEnergy = (safeInt)0;
    public safeFloat m_NewAttackSlideShowTime = (safeFloat)0f;

    /// <summary>
    /// Update moves the camera's orthographic size toward this target at m_CamZoomSpeed units per
    /// second, and the HP bar scale toward m_HpbarZoomTarget.
    /// </summary>
    private float m_CamZoomTarget = CamZoom.Normal;
    private float m_HpbarZoomTarget = HpBarZoom.Normal;
    private float m_CamZoomSpeed = 50f; //镜头大小移动速度

    [HideInInspector]
    public Transform m_PetList;
    public PetAbility[] m_Pet;
    public int m_PetCount;

    private int m_petnumber = 0;
    private bool m_isKillPet = false;
    private bool m_isDeathPet = false;

    private ArrayList m_PetDeathList;

    public NewAccountStory m_NewAccountStory;
    public GameObject m_TouchPanel;

    //通用控制
    public LevelSceneBG m_LevelSceneBG;
    public UI_Control m_Clontrol; //UI 控制區域
    public GameObject[] m_BossBirthPos;  //Boss從哪裡出生進場
    public GameObject m_BossExitPos;  //Boss閃人退場
    public GameObject m_LoginPanel;
    public DailyBossTask m_DailyBossUI; //弒神礦洞UI
    public WeekBossPanel m_WeekBossUI; //討伐領主
    public ActivityBossPanel m_ActivityBossUI; //討伐魔王
    public WeekBossChallengeResults m_WeekBossResultsUI;
    public RewardPanel m_RewardPanelUI;
    public UISprite[] m_VipIcon;
    public UILabel m_DPSTxt;


     public ScreenRatio m_Screen; 
    


    //原來的控制器
    private bool m_isBossAttac;
    private double m_AllBossHP;
    private float m_BossTimeCount = 0;

    //是否开始播放背景音乐 
    bool m_isPlayBoss = false;

    //判斷目前覓有播放活動中，要用虛線連接
    public int m_isType;
    private bool m_DailyBossScene;

    public bool m_WeekOrActivityBossScene = false;

    bool m_FastLevel = false; //过关的速度有点快，所以要计算一下时间

    //BOSS關卡 怪物第一動攻擊 倒數計算
    private float[] m_BossDelay;
    //目前開啟的功能選單
    public int m_NowMenu = 0;
    bool BakemonoisDeathRepeat = false; // 慘死找屍體
    //競爭對手那邊只記錄一次
    private int m_BossAttackCount = 0;

    //聯盟戰回復
    bool m_isReturnBoss = false;

    //確認只要登入一次
    bool m_isReturn = false;

    //只回覆一次當怪物死掉的時候
    bool m_isEranBossSOL = false;

    //弒神礦洞回復關卡
    int m_DailyBossUpdate = 0;

    //玩遊戲時弒神倒計時開始
    public int m_isRank = 0;

    //解除聯盟的時候，將這個布爾改1
    bool m_saveReturn = false;

    //0一般 1聯盟 2領主 3魔王
    int m_BakemonoType = 0;

    //合成出金鐵之心，就可以看了。
    public bool m_VIPvodeo = false;

    //DPS
    double m_Dps = 0;

    //編輯EM是否為能力覺醒
    public bool m_isEditEM = false;

    //判斷SosanaRankManager是不是要重新Start
    public int m_RankisStart;

    //回主頁的時候一起回去
    private bool m_ReturnRank = false;

    //領主抽獎第一次開始
    bool m_PetGet = false;

    //領主給傷害
    double m_TotalDMG = 0;

    //領主死亡
    bool m_WBKill = false;

    //週領主=1 週魔王=2
    int m_WeekOrActivity = 0;

    //關卡外的在線獎勵開始
    private float m_GameDuration;
    /// <summary>
    /// While true, Update adds each frame's deltaTime to m_GameDuration; while false, the duration
    /// is frozen, not reset.
    /// </summary>
    private bool m_isRunTime = false;
    private SimpleJSON.JSONClass m_WBKillinfoJSON;
    private SimpleJSON.JSONClass result;

    private DateTime m_LoadServerTime;

    public Camera m_SheepCamera;
    public AnimationCurve m_HpbarAlphaCurve;

    //超级点击完毕后，3秒后移动镜头到目标位置
    private float m_ZoomOutTimer = 0f;

    // Use this for initialization
    void Awake()
    {
       //反復剛進入就初始化
        instance = this;


        // UIInit runs first so the button listeners exist and the touch panel starts hidden before
        // pets and pools are created; it needs m_Clontrol and its fields already assigned in the
        // scene.
        UIInit();
        GameSettingInit();
        CharacterAndPetInit();

        EffectSetting();

    }




    // Update is called once per frame
    void Update()
    {


        MobileInput();



        //延遲儲存存檔
        if (toSave)
        {
            // Uses deltaTime, so the delay is measured in scaled game time; clearing toSave before
            // saving means one request produces exactly one save.
            saveTimer -= Time.deltaTime;
            if (saveTimer <= 0)
            {
                toSave = false;
                PXSave.save();
            }
        }



        // Unity's object test checks only that the touch panel reference is assigned and not
        // destroyed, not whether it is active. The label shows PetForm.GetAllDPS plus m_Dps.
        if (m_TouchPanel)
        {
            m_DPSTxt.text = ACValue.instance.SetString(PetForm.GetAllDPS() + m_Dps);
        }


        if (m_isRunTime) m_GameDuration += Time.deltaTime;



        // Zooming in, the size shrinks by deltaTime times 50 per frame. The HP bar grows as
        // HpBarZoom.Normal plus the distance travelled from size 25 over the full distance from 25
        // to the target. For a target of 6.5 and a new size of 15.75, that adds 9.25 / 18.5 = 0.5
        // to Normal.
        if (m_SheepCamera.orthographicSize > m_CamZoomTarget)
        {
            float Zfloat = m_SheepCamera.orthographicSize - Time.deltaTime * m_CamZoomSpeed;
            float HpBarfloat = HpBarZoom.Normal + Mathf.Abs(Zfloat - 25) / Mathf.Abs(m_CamZoomTarget - 25);

            // Snaps to the target instead of stepping past it, so the next frame matches neither
            // branch and the zoom stops.
            if (Zfloat <= m_CamZoomTarget)
            {
                m_SheepCamera.orthographicSize = m_CamZoomTarget;
            }
            else
            {
                m_SheepCamera.orthographicSize = Zfloat;
            }
            // Caps the bar scale at the target scale so it never overshoots while the camera is
            // still moving.
            if (HpBarfloat >= m_HpbarZoomTarget)
            {
                m_Clontrol.m_BakemonoHPUI.transform.localScale = new Vector3(m_HpbarZoomTarget, m_HpbarZoomTarget, 1);
            }
            else
            {
                m_Clontrol.m_BakemonoHPUI.transform.localScale = new Vector3(HpBarfloat, HpBarfloat, 1);
            }
        }
        else if (m_SheepCamera.orthographicSize < m_CamZoomTarget)
        {
            // Zooming out, the bar shrinks as HpBarZoom.Close minus the fraction travelled from
            // size 6.5 toward the target. For a target of 25 and a new size of 15.75, that is
            // Close minus 9.25 / 18.5 = 0.5.
            float Zfloat = m_SheepCamera.orthographicSize + Time.deltaTime * m_CamZoomSpeed;
            float HpBarfloat = HpBarZoom.Close - ((Zfloat - 6.5f) / (m_CamZoomTarget - 6.5f));

            if (Zfloat >= m_CamZoomTarget)
            {
                m_SheepCamera.orthographicSize = m_CamZoomTarget;
            }
            else
            {
                m_SheepCamera.orthographicSize = Zfloat;
            }
            // Mirrors the zoom-in clamp: the scale is floored at the target scale rather than
            // capped.
            if (HpBarfloat <= m_HpbarZoomTarget)
            {
                m_Clontrol.m_BakemonoHPUI.transform.localScale = new Vector3(m_HpbarZoomTarget, m_HpbarZoomTarget, 1);
            }
            else
            {
                m_Clontrol.m_BakemonoHPUI.transform.localScale = new Vector3(HpBarfloat, HpBarfloat, 1);
            }
        }

        //点击BOSS 攻击完3秒后鏡頭拉回去
        if (m_ZoomOutTimer > 0 && m_NewAttackSlideEffectMax <= 0 && !m_isCashSkill2 && HeroSkillForm.GetSkillState(0) != 2)
        {
            m_ZoomOutTimer -= Time.deltaTime;
            if (m_ZoomOutTimer <= 0)
            {
                // On expiry both zoom targets return to Normal, and the camera branches above then
                // ease back over the following frames.
                m_HpbarZoomTarget = HpBarZoom.Normal;
                m_CamZoomTarget = CamZoom.Normal;
                if (m_NowBakemono != null)
                {
                    // Kanryou is called only when a current monster exists and its GetSheepIsDamge
                    // flag is set.
                    if (m_NowBakemono.GetSheepIsDamge)
                    {
                        m_NowBakemono.Kanryou();
                    }       
                }
            }
        }
            






        //連續觸碰效果計算
        if (m_NewAttackTouchCount > 0 && HeroForm.instance.m_TouchAttackState == 1 && m_isType < 2)
        {
            // The touch combo counter accumulates only while it is above zero, touch attack state
            // is 1 and m_isType is below 2. After five seconds of such frames the count and the
            // timer both drop to zero together.
            if (m_NewAttackTouchResetTime >= 5)
            {
                m_NewAttackTouchResetTime = 0;
                m_NewAttackTouchCount = 0;
            }
            else
            {
                m_NewAttackTouchResetTime = m_NewAttackTouchResetTime + Time.deltaTime;
            }
        }

        //范围攻击效果计算 //闇影領主+私有聯盟的狀態也不能使用範圍攻擊
        if (HeroForm.instance.m_SlideAttackState > 0 && m_isType >= 2 && !m_WeekOrActivityBossScene && !m_isEditEM)
        {
            // Once the show timer reaches 5, a single slide effect is spawned and the timer
            // restarts. The timer only advances while m_isPlayBoss is true, so no effect appears
            // outside that state.
            if (m_NewAttackSlideShowTime >= 5)
            {
                // m_NewAttackSlideEffectMax set to 1 blocks further spawns here and also pauses
                // the zoom-out countdown, until it is brought back to zero or below.
                if (m_NewAttackSlideEffectMax <= 0)
                {
                    // Picks a random target widget and a random point within its half-width and
                    // half-height. The pixel half sizes are scaled by 0.0015625, so a 200-wide
                    // widget allows ±0.15625 on x.
                    int _i = UnityEngine.Random.Range(0, m_Clontrol.m_BakemonoNewAttackUI.Length);
                    Vector3 _v = m_Clontrol.m_BakemonoNewAttackUI[_i].transform.position;
                    float _f1 = (m_Clontrol.m_BakemonoNewAttackUI[_i].width / 2) * 0.0015625f;
                    float _f2 = (m_Clontrol.m_BakemonoNewAttackUI[_i].height / 2) * 0.0015625f;
                    NewAttackSlideEffect _GO = ObjectPool.instance.GetObj<NewAttackSlideEffect>("SlideAttack1");
                    // If the pool returns nothing, no effect is placed, but the camera zoom, the
                    // timer reset and the blocking flag below still apply.
                    if (_GO != null)
                    {
                        _GO.Setup(new Vector3(_v.x + UnityEngine.Random.Range(-_f1, _f1), _v.y + UnityEngine.Random.Range(-_f2, _f2)));
                    }
                    SetCameraZoom();
                    m_NewAttackSlideShowTime = 0;
                    m_NewAttackSlideEffectMax = 1;
                }
            }
            else if(m_isPlayBoss)
            {
                m_NewAttackSlideShowTime = m_NewAttackSlideShowTime + Time.deltaTime;

            }

            // Slide energy decays. In state 1, twenty seconds of held energy zero both the energy
            // and the timer. When energy is already zero, the timer is held at zero so the twenty
            // seconds count only from when energy appears.
            if (HeroForm.instance.m_SlideAttackState == 1)
            {
                if (m_NewAttackSlideResetTime >= 20)
                {
                    m_NewAttackSlideResetTime = 0;
                    m_NewAttackSlideEnergy = 0;
                }
                if (m_NewAttackSlideEnergy > 0)
                {
                    m_NewAttackSlideResetTime = m_NewAttackSlideResetTime + Time.deltaTime;

                }
                else
                {
                    m_NewAttackSlideResetTime = 0;
                    m_NewAttackSlideEnergy = 0;
                }
            }

        }



    }

    
   

    /// <summary>
    /// Exit-week and exit-activity buttons both route to OnGetAwayWeekClick. Startup shows the
    /// login panel, hides the touch panel, boss and exit controls, and selects menu 0 with only the
    /// character skill field open but the features panel hidden.
    /// </summary>
    private void UIInit()
    {
        //傳播UI控制
        UIEventListener.Get(m_Clontrol.m_EnterDailyBut).onClick = OnEnterDailyClick;
        UIEventListener.Get(m_Clontrol.m_ExitDailyBut).onClick = OnExitDailyClick;
        UIEventListener.Get(m_Clontrol.m_EnterWeekBut).onClick = OnEnterWeekClick;
        UIEventListener.Get(m_Clontrol.m_ExitWeekBut).onClick = OnGetAwayWeekClick;
        UIEventListener.Get(m_Clontrol.m_EnterActivityBut).onClick = OnEnterActivityClick;
        UIEventListener.Get(m_Clontrol.m_ExitActivityBut).onClick = OnGetAwayWeekClick;

        UIEventListener.Get(m_Clontrol.m_BossBut).onClick = OnBossButClick;

        UIEventListener.Get(m_Clontrol.m_ChUIMenuBut).onClick = OnChMenuButClick;
        UIEventListener.Get(m_Clontrol.m_PetUIMenuBut).onClick = OnPetMenuButClick;
        UIEventListener.Get(m_Clontrol.m_AFUIMenuBut).onClick = OnAFMenuButClick;
        UIEventListener.Get(m_Clontrol.m_OtUIMenuBut).onClick = OnOtMenuButClick;
        UIEventListener.Get(m_Clontrol.m_EmUIMenuBut).onClick = OnEmMenuButClick;
        UIEventListener.Get(m_Clontrol.m_CloseFeaturesBtn).onClick = OffUI;

        //預設先關閉左下角四個功能 啟動遊戲只開啟邏輯
        m_LoginPanel.SetActive(true);
        m_TouchPanel.SetActive(false);
        m_Clontrol.m_ExitDailyBut.gameObject.SetActive(false);
        m_Clontrol.m_ExitWeekBut.gameObject.SetActive(false);
        m_Clontrol.m_BossBut.SetActive(false);
        m_Clontrol.m_BossTimeTxtObj.SetActive(false);
        m_Clontrol.m_FeaturesPanelUI.SetActive(false);
        m_Clontrol.m_CharacterSkillField.OpenUI();
        m_Clontrol.m_SummonPetField.CloseUI();
        m_Clontrol.m_ArtifactField.CloseUI();
        m_Clontrol.m_OtherItemField.CloseUI();
        m_Clontrol.m_EquipmentField.CloseUI();

        m_NowMenu = 0;
        // Info is parked at y -100 while the features panel is closed; the menu handlers move it
        // to -5000 whenever the panel opens.
        m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -100f, 0);
    }
    private void GameSettingInit()
    {
        //背景初始化，從怪物位置決定觸發
        m_LevelSceneBG.Init();
    }

    //怪物初始化
    private void BakemonoInit()
    {
        // Requires m_FlyReward to hold at least two entries, and initializes both rewards before
        // the level monster; Awake does not call this method.
        m_FlyReward[0].Init();
        m_FlyReward[1].Init();
         m_LevelBakemono.Init();
    }
    
    //角色&寵物初始化
    void CharacterAndPetInit()
    {
        //寵物初始化
        int i;
        // Fills 33 slots from Resources with three-digit prefab names, so i = 0 loads
        // "Parfeb/Pet/PT001" and i = 32 loads "PT033". Each pet is parented to m_PetList,
        // initialized, then closed. A missing prefab makes Instantiate throw and stops the loop.
        m_Pet = new PetAbility[33];
        for (i = 0; i < m_Pet.Length; i++)
        {
            m_Pet[i] = (PetAbility)Instantiate(Resources.Load<PetAbility>("Parfeb/Pet/PT" + (i + 1).ToString("000")), Vector3.zero, Quaternion.identity, m_PetList);
            m_Pet[i].Init();
            m_Pet[i].Close();
        }
    }

    //效果準備池
    private void EffectSetting()
    {
        // Each registration pairs a prefab name with a folder and a count. Names used later with
        // GetObj, such as "SlideAttack1" in Update, must be registered here first or the pool has
        // nothing to return.
        ObjectPool.instance.RegisterObj<NakeSheep>("NakeSheepB", "Effect/", 3);
        ObjectPool.instance.RegisterObj<NakeSheep>("NakeSheepK", "Effect/", 3);
        ObjectPool.instance.RegisterObj<NakeSheep>("NakeSheepR", "Effect/", 3);
        ObjectPool.instance.RegisterObj<NakeSheep>("NakeSheepW", "Effect/", 3);
        ObjectPool.instance.RegisterObj<NakeSheep>("NakeSheepY", "Effect/", 3);

        ObjectPool.instance.RegisterObj<GFXS>("Hammer", "Effect/", 7);
        ObjectPool.instance.RegisterObj<GFX>("Summon", "Effect/", 10);
        ObjectPool.instance.RegisterObj<GFX>("LevelUP", "Effect/", 10);
        ObjectPool.instance.RegisterObj<GFX>("Rebirth", "Effect/", 33);
        ObjectPool.instance.RegisterObj<GFX>("BakemonoDeath", "Effect/", 2);
        ObjectPool.instance.RegisterObj<GFX>("RewardBoom", "Effect/", 2);

        ObjectPool.instance.RegisterObj<GFXS>("ShadowBoss", "Effect/", 1);

        ObjectPool.instance.RegisterObj<TouchTap>("Touch_Tap", "Effect/", 10);
        ObjectPool.instance.RegisterObj<TouchTap>("Touch_TapLong", "Effect/", 1);
        ObjectPool.instance.RegisterObj<GFX>("Touch_Ton", "Effect/", 15);
        ObjectPool.instance.RegisterObj<GFXS>("Finger", "Effect/", 1);


        ObjectPool.instance.RegisterObj<GFX>("Skill1", "Effect/", 1);
        ObjectPool.instance.RegisterObj<GFXS>("Skill2", "Effect/", 1);

        ObjectPool.instance.RegisterObj<GFXS>("CashSkill1", "Effect/", 1);
        ObjectPool.instance.RegisterObj<GFX>("CashSkill11", "Effect/", 1);
        ObjectPool.instance.RegisterObj<GFX>("CashSkill2", "Effect/", 2);
       
        
        ObjectPool.instance.RegisterObj<GFXS>("TonTon", "Effect/", 1);
        //道具判定爆燈顯示
        ObjectPool.instance.RegisterObj<GFX>("ShowBu1", "Effect/", 1);
        ObjectPool.instance.RegisterObj<GFXS>("ShowBu2", "Effect/", 1);

        //新攻擊系統的效果 連續觸碰
        ObjectPool.instance.RegisterObj<NewAttackTouchEffect>("TouchAttack1", "Effect/", 5);
        ObjectPool.instance.RegisterObj<NewAttackTouchEffect>("TouchAttack2", "Effect/", 10);
        ObjectPool.instance.RegisterObj<TouchTap>("NewAttackBoom", "Effect/", 5);
        ObjectPool.instance.RegisterObj<GFX>("NewAttackChopped", "Effect/", 3);

        //新攻擊系統的效果 範圍攻擊
        ObjectPool.instance.RegisterObj<GFX>("Warning", "Effect/", 1);
        ObjectPool.instance.RegisterObj<NewAttackSlideEffect>("SlideAttack1", "Effect/", 1);
        ObjectPool.instance.RegisterObj<GFX>("SlideAttackBoom", "Effect/", 1);

        //繳EMLEVELUP
        ObjectPool.instance.RegisterObj<GFXS>("EmLevelUP", "Effect/", 10);

        //HERO 被道具激發特效
        ObjectPool.instance.RegisterObj<GFX>("BuyItem", "Effect/", 5);

        //EM伊蘭三星特效出現
        ObjectPool.instance.RegisterObj<GFX>("EMEranS", "Effect/", 2);
        //EM伊蘭一星特效出現
        ObjectPool.instance.RegisterObj<GFX>("EMEranA", "Effect/", 2);

    }

    //---------------------------UI控制按鈕------------------------------------------------
    private void OnChMenuButClick(GameObject i_go)
    {
        // Shared handler pattern: pressing another menu's button makes this menu current, opens
        // the panel with only this field open, moves info to -5000 and may show an ad. Pressing
        // the current menu's button again toggles the panel, and info moves between -100 and -5000
        // with it.
        if (m_NowMenu != 0)
        {
            m_NowMenu = 0;
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_CharacterSkillField.OpenUI();
            m_Clontrol.m_SummonPetField.CloseUI();
            m_Clontrol.m_ArtifactField.CloseUI();
            m_Clontrol.m_OtherItemField.CloseUI();
            m_Clontrol.m_EquipmentField.CloseUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -5000f, 0f);
            if (UnityEngine.Random.Range(0, 100) < m_NotAdProbability)
            {
                if (PXSave.instance.NowLevel > m_NotAdLevel)
                {
                    if (PXSave.instance.isVIP == 0)
                    {
                        EleCellAds.AdsController.BilOsanaShowADS();
                    }
                }
            }
        }else if (m_NowMenu == 0 && m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(false);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -100f, 0);
        }else if (m_NowMenu == 0 && m_Clontrol.m_FeaturesPanelUI.activeSelf == false)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -5000f, 0f);
        }
    }

    /// <summary>
    /// Same switch-or-toggle logic for menu index 1, with the summon pet field as the only open
    /// field.
    /// </summary>
    private void OnPetMenuButClick(GameObject i_go)
    {
        if (m_NowMenu != 1)
        {
            m_NowMenu = 1;
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_CharacterSkillField.CloseUI();
            m_Clontrol.m_SummonPetField.OpenUI();
            m_Clontrol.m_ArtifactField.CloseUI();
            m_Clontrol.m_OtherItemField.CloseUI();
            m_Clontrol.m_EquipmentField.CloseUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -5000f, 0f);
            if (UnityEngine.Random.Range(0, 100) < m_NotAdProbability)
            {
                if (PXSave.instance.NowLevel > m_NotAdLevel)
                {
                    if (PXSave.instance.isVIP == 0)
                    {
                        EleCellAds.AdsController.BilOsanaShowADS();
                    }
                }
            }
        }
        else if (m_NowMenu == 1 && m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(false);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -100f, 0);
        }
        else if (m_NowMenu == 1 && m_Clontrol.m_FeaturesPanelUI.activeSelf == false)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -5000f, 0f);
        }
    }

    /// <summary>
    /// Same switch-or-toggle logic for menu index 2, with the artifact field as the only open
    /// field.
    /// </summary>
    private void OnAFMenuButClick(GameObject i_go)
    {
        if (m_NowMenu != 2)
        {
            m_NowMenu = 2;
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_CharacterSkillField.CloseUI();
            m_Clontrol.m_SummonPetField.CloseUI();
            m_Clontrol.m_ArtifactField.OpenUI();
            m_Clontrol.m_OtherItemField.CloseUI();
            m_Clontrol.m_EquipmentField.CloseUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -5000f, 0f);
            if (UnityEngine.Random.Range(0, 100) < m_NotAdProbability)
            {
                if (PXSave.instance.NowLevel > m_NotAdLevel)
                {
                    if (PXSave.instance.isVIP == 0)
                    {
                        EleCellAds.AdsController.BilOsanaShowADS();
                    }
                }
            }
        }
        else if (m_NowMenu == 2 && m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(false);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -100f, 0);
        }
        else if (m_NowMenu == 2 && m_Clontrol.m_FeaturesPanelUI.activeSelf == false)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -5000f, 0f);
        }
    }

    /// <summary>
    /// Same switch-or-toggle logic for menu index 3, with the other item field as the only open
    /// field.
    /// </summary>
    private void OnOtMenuButClick(GameObject i_go)
    {
        if (m_NowMenu != 3)
        {
            m_NowMenu = 3;
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_CharacterSkillField.CloseUI();
            m_Clontrol.m_SummonPetField.CloseUI();
            m_Clontrol.m_ArtifactField.CloseUI();
            m_Clontrol.m_OtherItemField.OpenUI();
            m_Clontrol.m_EquipmentField.CloseUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -5000f, 0f);
            if (UnityEngine.Random.Range(0, 100) < m_NotAdProbability)
            {
                if (PXSave.instance.NowLevel > m_NotAdLevel)
                {
                    if (PXSave.instance.isVIP == 0)
                    {
                        EleCellAds.AdsController.BilOsanaShowADS();
                    }
                }
            }
        }
        else if (m_NowMenu == 3 && m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(false);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -100f, 0);
        }
        else if (m_NowMenu == 3 && m_Clontrol.m_FeaturesPanelUI.activeSelf == false)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            // Unlike the character, pet and artifact handlers, reopening this menu also calls
            // OpenUI on its field again.
            m_Clontrol.m_OtherItemField.OpenUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -5000f, 0f);
        }
    }

    /// <summary>
    /// Same switch-or-toggle logic for menu index 4, with the equipment field as the only open
    /// field.
    /// </summary>
    private void OnEmMenuButClick(GameObject i_go)
    {
        if (m_NowMenu != 4)
        {
            m_NowMenu = 4;
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            m_Clontrol.m_CharacterSkillField.CloseUI();
            m_Clontrol.m_SummonPetField.CloseUI();
            m_Clontrol.m_ArtifactField.CloseUI();
            m_Clontrol.m_OtherItemField.CloseUI();
            m_Clontrol.m_EquipmentField.OpenUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -5000f, 0f);
            if (UnityEngine.Random.Range(0, 100) < m_NotAdProbability)
            {
                if (PXSave.instance.NowLevel > m_NotAdLevel)
                {
                    if (PXSave.instance.isVIP == 0)
                    {
                        EleCellAds.AdsController.BilOsanaShowADS();
                    }
                }
            }
        }
        else if (m_NowMenu == 4 && m_Clontrol.m_FeaturesPanelUI.activeSelf)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(false);
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -100f, 0);
        }
        else if (m_NowMenu == 4 && m_Clontrol.m_FeaturesPanelUI.activeSelf == false)
        {
            m_Clontrol.m_FeaturesPanelUI.SetActive(true);
            // As with menu 3, reopening also calls OpenUI on the equipment field again.
            m_Clontrol.m_EquipmentField.OpenUI();
            m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -5000f, 0f);
        }
    }
    /// <summary>
    /// Hides the panel without changing m_NowMenu. Pressing the same menu button next takes its
    /// toggle branch and reopens the panel, while any other menu button switches as usual.
    /// </summary>
    private void OffUI(GameObject i_go)
    {
        m_Clontrol.m_FeaturesPanelUI.SetActive(false);
        m_Clontrol.m_info.transform.localPosition = new Vector3(0f, -100f, 0);
    }

}
