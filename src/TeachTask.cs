/*
 * Runs a step-by-step in-game tutorial made of eight missions, indexed into NewAtvice.TeachTrophy.
 * Open fills the mission panel with the mission's name, message and reward, and, if the mission's
 * trophy is not yet achieved, starts the matching Step coroutine. Each Step waits until the panel
 * is closed, then walks through sub-steps: it sets m_Progress, points the pooled finger and a
 * shrinking focus mask at a target, and waits for a UI condition. A tap routed to ClosePanelMask
 * performs the action for the current m_Progress code. At the end, the step writes the next value
 * to PXSave.TeachProgress and reports it. Collect and OnCollect claim the reward and chain to the
 * next mission, gated by the player's level.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

/// <summary>
/// Lives as a scene singleton. The static methods Open and InitUIState go through instance, so they
/// only work after this component's Awake has run.
/// </summary>
public class TeachTask : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. The last TeachTask to wake wins, and every static entry point reads this
    /// field.
    /// </summary>
    public static TeachTask instance;

    public GameObject m_MissonPanel;

    //Reward
    public UILabel m_RewardTxt;
    public GameObject m_GetCoinIcon;
    public UILabel m_GetCoinTxt;
    public GameObject m_GetGemIcon;
    public UILabel m_GetGemTxt;
    public GameObject m_GetTcIcon;
    public UILabel m_GetTcTxt;
    public GameObject m_CollectBtn;
    public UILabel m_CollectBtnTxt;

    //Tip
    public UILabel m_MissonNameTxt;
    public UILabel m_MissonMessage;
    public GameObject m_FingerFocusObj;
    public UIPanel m_FingerFocusMask;
    public UIGrid m_RewardGrid;
    public UILabel m_TeachTipTxt;
    public UILabel m_FocusMessage;

    //OpenGate
    public bool m_isPtT;
    public GameObject m_Setting;
    public GameObject m_Friend;
    public GameObject m_DailyTask;
    public GameObject m_TrophyTask;
    public GameObject m_DailyBoss;
    public GameObject m_Rank;

    public GameObject m_BotHeroBtn;
    public GameObject m_BotPetBtn;
    public GameObject m_BotEquipmentBtn;
    public GameObject m_BotArtifactBtn;
    public GameObject m_BotOtherItemBtn;
    public GameObject m_BotMailBtn;
    public GameObject m_BotTimelimitShopBtn;
    public GameObject m_BotPetSheepBtn;

    public GameObject m_CloseBtn;

    //Step1
    public Transform m_Step1_BotHeroBtn;
    public HeroItem m_Step1_HeroLevelUp;

    //Step 2
    public GameObject m_Step2_LevelInfoPanel;
    public GameObject m_Step2_LevelInfo;

    //Step 3
    public Transform m_Step3_BotPetBtn;
    public PetItem m_Step3_PetLevelUp;

    //Step 4
    public FlyReward m_Step4_RewardSheep;

    //Step 5
    public GameObject m_Step5_EquipmentListBtn;
    public GameObject m_Step5_EquipmentListPanel;
    public GameObject m_Step5_EquipmentStockBtn;
    public GameObject m_Step5_EquipmentCloseBtn;

    //Step 6
    public GameObject m_Step6_DailyBossPanel;
    public ButtonRadioSwitchPanel m_Step6_WeekBossBtn;
    public WeekBossPanel m_Step6_WeekBossPanel;
    public HeroSoulEquipmentStock m_Step6_SoulEmStockPanel;
    public GameObject m_Step6_SoulEmStockPanelClose;

    //Step 7
    public AFBuyItem m_Step7_BuyAFItem;

    //Step 8
    public GameObject m_Step8_SettingPanel;
    public GameObject m_Step8_TutorialBtn;
    public GameObject m_Step8_TutorialPanel;

    //Step 9
    public GameObject m_Step9_UnlockHeroSheep;

    /// <summary>
    /// Index into NewAtvice.TeachTrophy for the mission now shown. SetReward, SetState, CheckBtn,
    /// Collect and OnCollect all read it, and Open is the only method that sets it.
    /// </summary>
    private int m_MissonIdx;                //任務編號
    /// <summary>
    /// Sub-step code that ClosePanelMask switches on. The Step coroutines use blocks of codes: 0–3,
    /// 10, 20–22, 30, 40–47 and 411–414, 50–56 and 501–503, 60–62, and 70–72. Each value must match
    /// a case there, or a tap only hides the finger.
    /// </summary>
    private int m_Progress;                 //教學進度
    /// <summary>
    /// False while MoveFocusMask is still shrinking the mask, and true once it has settled.
    /// ClosePanelMask ignores taps until this is true.
    /// </summary>
    private bool m_isPanelClose;

    /// <summary>
    /// Fetched lazily from ObjectPool under the "Finger" key by Open or SetFingerPos, whichever
    /// runs first, and reused after that.
    /// </summary>
    private GFXS m_Finger;

    /// <summary>
    /// Calls Init on the Step 4 reward sheep here so that Step4 can later call Show on it without
    /// any further setup.
    /// </summary>
    void Awake() {
        instance = this;
        m_Step4_RewardSheep.Init();
    }

    /// <summary>
    /// Shows the mission panel for mission i_MissonIdx. i_MissonName is both a localization key and
    /// the stem for the "Msg", "End" and "Tip" keys. OnCollect also calls this method to chain from
    /// one mission to the next.
    /// </summary>
    public static void Open(string i_MissonName, int i_MissonIdx)
    {
        instance.m_isPtT = false;
        // Same lazy fetch as SetFingerPos, so whichever method runs first creates the pooled
        // finger.
        if (instance.m_Finger == null)
            instance.m_Finger = ObjectPool.instance.GetObj<GFXS>("Finger");

        instance.m_Finger.SetClose();
        instance.m_MissonIdx = i_MissonIdx;
        instance.m_MissonNameTxt.text = TextLocalization.Language.text(i_MissonName);
        // An unfinished mission shows its "Msg" text and an achieved one shows its "End" text, for
        // example "MissionA" becomes "MissionAMsg" or "MissionAEnd".
        if (!NewAtvice.TeachTrophy[instance.m_MissonIdx].achieved)
            instance.m_MissonMessage.text = TextLocalization.Language.text(i_MissonName + "Msg");
        else
            instance.m_MissonMessage.text = TextLocalization.Language.text(i_MissonName + "End");

        instance.SetReward();
        instance.CheckBtn();

        instance.m_TeachTipTxt.SetActive(false);
        instance.m_FocusMessage.SetActive(false);
        instance.m_Finger.SetClose();
        // Hides the features panel and puts m_info back at y −100, the same position that
        // ClosePanelMask cases 3 and 22 restore. This keeps the mission panel from opening over a
        // half-open menu.
        PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.SetActive(false);
        PxTapGameControl.instance.m_Clontrol.m_info.transform.localPosition = 
            new Vector3(0, -100, 0);

        instance.m_MissonPanel.SetActive(true);
        // Only an unfinished mission starts a step coroutine. An achieved one just shows the panel
        // so the reward can be collected.
        if (!NewAtvice.TeachTrophy[instance.m_MissonIdx].achieved)
        {
            instance.SetState();
            instance.m_RewardTxt.SetActive(true);
        }
        else
        {
            instance.m_RewardTxt.SetActive(false);
            string i_error = string.Empty;
            // The first pair in the chain where trophy k is achieved and trophy k+1 is not wins,
            // checking k from 1 to 5. Example: trophies 1 and 2 achieved, 3 not: the k=1 test
            // fails because 2 is achieved, the k=2 test passes, and the tip uses trophy 2's name
            // plus "Tip".
            if (NewAtvice.TeachTrophy[1].achieved && !NewAtvice.TeachTrophy[2].achieved)
                i_error = NewAtvice.TeachTrophy[1].TrophyName;
            else if (NewAtvice.TeachTrophy[2].achieved && !NewAtvice.TeachTrophy[3].achieved)
                i_error = NewAtvice.TeachTrophy[2].TrophyName;
            else if (NewAtvice.TeachTrophy[3].achieved && !NewAtvice.TeachTrophy[4].achieved)
                i_error = NewAtvice.TeachTrophy[3].TrophyName;
            else if (NewAtvice.TeachTrophy[4].achieved && !NewAtvice.TeachTrophy[5].achieved)
                i_error = NewAtvice.TeachTrophy[4].TrophyName;    
            else if (NewAtvice.TeachTrophy[5].achieved && !NewAtvice.TeachTrophy[6].achieved)
                i_error = NewAtvice.TeachTrophy[5].TrophyName;

            // i_error stays empty when no pair matches, for example when trophy 1 is not achieved
            // or all six are. In that case no tip is shown.
            if (i_error.Length > 0)
            {
                instance.m_TeachTipTxt.text = TextLocalization.Language.text(i_error + "Tip");
                instance.m_TeachTipTxt.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sets which menu buttons are visible from the first trophy in TeachTrophy[0..7] that is not
    /// yet achieved. Each branch sets all fourteen buttons, so calling it again fully resets their
    /// visibility. The six top buttons stay hidden until all eight trophies are achieved.
    /// </summary>
    public static void InitUIState()
    {
        //教導
        if (!NewAtvice.TeachTrophy[0].achieved)
        {
            // Trophy 0 is not achieved, so every button is hidden while the first lesson runs.
            instance.m_Setting.SetActive(false);
            instance.m_Friend.SetActive(false);
            instance.m_DailyTask.SetActive(false);
            instance.m_TrophyTask.SetActive(false);
            instance.m_DailyBoss.SetActive(false);
            instance.m_Rank.SetActive(false);

            instance.m_BotHeroBtn.SetActive(false);
            instance.m_BotPetBtn.SetActive(false);
            instance.m_BotEquipmentBtn.SetActive(false);
            instance.m_BotArtifactBtn.SetActive(false);
            instance.m_BotOtherItemBtn.SetActive(false);
            instance.m_BotMailBtn.SetActive(false);
            instance.m_BotTimelimitShopBtn.SetActive(false);
            instance.m_BotPetSheepBtn.SetActive(false);
        }
        else if (!NewAtvice.TeachTrophy[1].achieved)
        {
            // First unachieved trophy is 1: only the hero button is shown, the button Step1 points
            // at.
            instance.m_Setting.SetActive(false);
            instance.m_Friend.SetActive(false);
            instance.m_DailyTask.SetActive(false);
            instance.m_TrophyTask.SetActive(false);
            instance.m_DailyBoss.SetActive(false);
            instance.m_Rank.SetActive(false);

            instance.m_BotHeroBtn.SetActive(true);
            instance.m_BotPetBtn.SetActive(false);
            instance.m_BotEquipmentBtn.SetActive(false);
            instance.m_BotArtifactBtn.SetActive(false);
            instance.m_BotOtherItemBtn.SetActive(false);
            instance.m_BotMailBtn.SetActive(false);
            instance.m_BotTimelimitShopBtn.SetActive(false);
            instance.m_BotPetSheepBtn.SetActive(false);
        }
        else if (!NewAtvice.TeachTrophy[2].achieved)
        {
            // First unachieved trophy is 2: same layout as for trophy 1, with only the hero button
            // shown.
            instance.m_Setting.SetActive(false);
            instance.m_Friend.SetActive(false);
            instance.m_DailyTask.SetActive(false);
            instance.m_TrophyTask.SetActive(false);
            instance.m_DailyBoss.SetActive(false);
            instance.m_Rank.SetActive(false);

            instance.m_BotHeroBtn.SetActive(true);
            instance.m_BotPetBtn.SetActive(false);
            instance.m_BotEquipmentBtn.SetActive(false);
            instance.m_BotArtifactBtn.SetActive(false);
            instance.m_BotOtherItemBtn.SetActive(false);
            instance.m_BotMailBtn.SetActive(false);
            instance.m_BotTimelimitShopBtn.SetActive(false);
            instance.m_BotPetSheepBtn.SetActive(false);
        }
        else if (!NewAtvice.TeachTrophy[3].achieved)
        {
            // First unachieved trophy is 3: hero and pet buttons are shown, since Step3 has
            // already enabled the pet button.
            instance.m_Setting.SetActive(false);
            instance.m_Friend.SetActive(false);
            instance.m_DailyTask.SetActive(false);
            instance.m_TrophyTask.SetActive(false);
            instance.m_DailyBoss.SetActive(false);
            instance.m_Rank.SetActive(false);

            instance.m_BotHeroBtn.SetActive(true);
            instance.m_BotPetBtn.SetActive(true);
            instance.m_BotEquipmentBtn.SetActive(false);
            instance.m_BotArtifactBtn.SetActive(false);
            instance.m_BotOtherItemBtn.SetActive(false);
            instance.m_BotMailBtn.SetActive(false);
            instance.m_BotTimelimitShopBtn.SetActive(false);
            instance.m_BotPetSheepBtn.SetActive(false);
        }
        else if (!NewAtvice.TeachTrophy[4].achieved)
        {
            // First unachieved trophy is 4: same layout as for trophy 3.
            instance.m_Setting.SetActive(false);
            instance.m_Friend.SetActive(false);
            instance.m_DailyTask.SetActive(false);
            instance.m_TrophyTask.SetActive(false);
            instance.m_DailyBoss.SetActive(false);
            instance.m_Rank.SetActive(false);

            instance.m_BotHeroBtn.SetActive(true);
            instance.m_BotPetBtn.SetActive(true);
            instance.m_BotEquipmentBtn.SetActive(false);
            instance.m_BotArtifactBtn.SetActive(false);
            instance.m_BotOtherItemBtn.SetActive(false);
            instance.m_BotMailBtn.SetActive(false);
            instance.m_BotTimelimitShopBtn.SetActive(false);
            instance.m_BotPetSheepBtn.SetActive(false);
        }
        else if (!NewAtvice.TeachTrophy[5].achieved) 
        {
            // First unachieved trophy is 5: the equipment and time-limit shop buttons are added,
            // matching what Step5 turns on.
            instance.m_Setting.SetActive(false);
            instance.m_Friend.SetActive(false);
            instance.m_DailyTask.SetActive(false);
            instance.m_TrophyTask.SetActive(false);
            instance.m_DailyBoss.SetActive(false);
            instance.m_Rank.SetActive(false);

            instance.m_BotHeroBtn.SetActive(true);
            instance.m_BotPetBtn.SetActive(true);
            instance.m_BotEquipmentBtn.SetActive(true);
            instance.m_BotArtifactBtn.SetActive(false);
            instance.m_BotOtherItemBtn.SetActive(false);
            instance.m_BotMailBtn.SetActive(false);
            instance.m_BotTimelimitShopBtn.SetActive(true);
            instance.m_BotPetSheepBtn.SetActive(false);
        }
        else if (!NewAtvice.TeachTrophy[6].achieved)
        {
            // First unachieved trophy is 6: hero, pet and equipment are shown, but the time-limit
            // shop button is hidden again.
            instance.m_Setting.SetActive(false);
            instance.m_Friend.SetActive(false);
            instance.m_DailyTask.SetActive(false);
            instance.m_TrophyTask.SetActive(false);
            instance.m_DailyBoss.SetActive(false);
            instance.m_Rank.SetActive(false);

            instance.m_BotHeroBtn.SetActive(true);
            instance.m_BotPetBtn.SetActive(true);
            instance.m_BotEquipmentBtn.SetActive(true);
            instance.m_BotArtifactBtn.SetActive(false);
            instance.m_BotOtherItemBtn.SetActive(false);
            instance.m_BotMailBtn.SetActive(false);
            instance.m_BotTimelimitShopBtn.SetActive(false);
            instance.m_BotPetSheepBtn.SetActive(false);
        }
        else if (!NewAtvice.TeachTrophy[7].achieved)
        {
            // First unachieved trophy is 7: the artifact button is added, which Step7 also
            // enables.
            instance.m_Setting.SetActive(false);
            instance.m_Friend.SetActive(false);
            instance.m_DailyTask.SetActive(false);
            instance.m_TrophyTask.SetActive(false);
            instance.m_DailyBoss.SetActive(false);
            instance.m_Rank.SetActive(false);

            instance.m_BotHeroBtn.SetActive(true);
            instance.m_BotPetBtn.SetActive(true);
            instance.m_BotEquipmentBtn.SetActive(true);
            instance.m_BotArtifactBtn.SetActive(true);
            instance.m_BotOtherItemBtn.SetActive(false);
            instance.m_BotMailBtn.SetActive(false);
            instance.m_BotTimelimitShopBtn.SetActive(false);
            instance.m_BotPetSheepBtn.SetActive(false);
        }
        else
        {
            // All eight trophies are achieved, so every top and bottom button is shown. This is
            // the same end state that Step8 reaches when it finishes.
            instance.m_Setting.SetActive(true);
            instance.m_Friend.SetActive(true);
            instance.m_DailyTask.SetActive(true);
            instance.m_TrophyTask.SetActive(true);
            instance.m_DailyBoss.SetActive(true);
            instance.m_Rank.SetActive(true);

            instance.m_BotHeroBtn.SetActive(true);
            instance.m_BotPetBtn.SetActive(true);
            instance.m_BotEquipmentBtn.SetActive(true);
            instance.m_BotArtifactBtn.SetActive(true);
            instance.m_BotOtherItemBtn.SetActive(true);
            instance.m_BotMailBtn.SetActive(true);
            instance.m_BotTimelimitShopBtn.SetActive(true);
            instance.m_BotPetSheepBtn.SetActive(true);
        }
    }

    /// <summary>
    /// 設定任務內容
    /// </summary>
    private void SetReward()
    {
        // The gem icon and count appear only when the reward has rewardType 0 and rewardEnum 2.
        // These are the same values for which OnCollect sprays gems.
        m_GetGemIcon.SetActive(NewAtvice.TeachTrophy[m_MissonIdx].reward.rewardType == 0 && NewAtvice.TeachTrophy[m_MissonIdx].reward.rewardEnum == 2);
        m_GetGemTxt.SetActive(NewAtvice.TeachTrophy[m_MissonIdx].reward.rewardType == 0 && NewAtvice.TeachTrophy[m_MissonIdx].reward.rewardEnum == 2);
        // The gem text is written even when it is hidden, so it is always current if the icon
        // becomes visible.
        m_GetGemTxt.text = "x " + NewAtvice.TeachTrophy[m_MissonIdx].reward.amount;

        //新教學，只會有gen
        switch (m_MissonIdx)
        {
            case 0:
                m_GetCoinIcon.SetActive(false);
                m_GetCoinTxt.SetActive(false);
                m_GetTcIcon.SetActive(false);
                m_GetTcTxt.SetActive(false);
                break;
            case 1:
                m_GetCoinIcon.SetActive(false);
                m_GetCoinTxt.SetActive(false);
                m_GetTcIcon.SetActive(false);
                m_GetTcTxt.SetActive(false);
                break;
            case 2:
                m_GetCoinIcon.SetActive(false);
                m_GetCoinTxt.SetActive(false);
                m_GetTcIcon.SetActive(false);
                m_GetTcTxt.SetActive(false);
                break;
            case 3:
                m_GetCoinIcon.SetActive(false);
                m_GetCoinTxt.SetActive(false);
                m_GetTcIcon.SetActive(false);
                m_GetTcTxt.SetActive(false);
                break;
            case 4:
                m_GetCoinIcon.SetActive(false);
                m_GetCoinTxt.SetActive(false);
                m_GetTcIcon.SetActive(false);
                m_GetTcTxt.SetActive(false);
                break;
            // Mission 5 is the only index that shows the extra Tc icon, with a fixed "x 1". This
            // matches the single SetTC call that OnCollect makes for index 5. Every other index
            // hides both coin and Tc.
            case 5:
                m_GetCoinIcon.SetActive(false);
                m_GetCoinTxt.SetActive(false);
                m_GetTcIcon.SetActive(true);
                m_GetTcTxt.SetActive(true);
                m_GetTcTxt.text = "x 1";
                break;
            case 6:
                m_GetCoinIcon.SetActive(false);
                m_GetCoinTxt.SetActive(false);
                m_GetTcIcon.SetActive(false);
                m_GetTcTxt.SetActive(false);
                break;
            default:
                m_GetCoinIcon.SetActive(false);
                m_GetCoinTxt.SetActive(false);
                m_GetTcIcon.SetActive(false);
                m_GetTcTxt.SetActive(false);
                break;
        }

        // Re-enables the reward grid after the icons have been toggled.
        m_RewardGrid.enabled = true;
    }

    /// <summary>
    /// 設定任務完成狀況
    /// </summary>
    private void SetState()
    {
        // Marks that a tutorial step is running, then starts the coroutine for this mission:
        // indexes 0 to 6 map to Step1 through Step7, and any other index runs Step8. Step9 is
        // never started from here.
        m_isPtT = true;
        switch (m_MissonIdx)
        {
            case 0:
                StartCoroutine(Step1());
                break;

            case 1:
                StartCoroutine(Step2());
                break;

            case 2:
                StartCoroutine(Step3());
                break;

            case 3:
                StartCoroutine(Step4());
                break;

            case 4:
                StartCoroutine(Step5());
                break;

            case 5:
                StartCoroutine(Step6());
                break;

            case 6:
                StartCoroutine(Step7());
                break;

            default:
                StartCoroutine(Step8());
                break;
        }
    }

    /// <summary>
    /// 檢查各按鍵的狀態(需領取或已領取)
    /// </summary>
    private void CheckBtn()
    {
        // Picks the button look from the trophy's collected and achieved flags. As written, all
        // three branches give a white sprite, black text and the "confirm" label.
        if (NewAtvice.TeachTrophy[m_MissonIdx].collected)
        {
            NguiUtil.SetColor(m_CollectBtn.GetComponent<UISprite>(), Color.white);
            NguiUtil.SetColor(m_CollectBtnTxt, Color.black);
            m_CollectBtnTxt.text = TextLocalization.Language.text("confirm");
        }
        else if (NewAtvice.TeachTrophy[m_MissonIdx].achieved)
        {
            NguiUtil.SetColor(m_CollectBtn.GetComponent<UISprite>(), Color.white);
            NguiUtil.SetColor(m_CollectBtnTxt, Color.black);
            m_CollectBtnTxt.text = TextLocalization.Language.text("confirm");
        }
        else
        {
            NguiUtil.SetColor(m_CollectBtn.GetComponent<UISprite>(), Color.white);
            NguiUtil.SetColor(m_CollectBtnTxt, Color.black);
            m_CollectBtnTxt.text = TextLocalization.Language.text("confirm");
        }
    }

    /// <summary>
    /// 設定指針位置
    /// </summary>
    /// <param name="i_Position">移動點</param>
    public void SetFingerPos(Vector3 i_Position, float i_x, float i_y)
    {
        // Points the finger at i_Position and starts closing the focus mask around it. i_x and i_y
        // are the final hole size. Calling it resets m_isPanelClose, so taps are ignored until
        // MoveFocusMask finishes.
        if (m_Finger == null)
            m_Finger = ObjectPool.instance.GetObj<GFXS>("Finger");

        m_Finger.SetOpen(i_Position);
        m_FingerFocusObj.SetActive(true);
        m_isPanelClose = false;
        // Resets the mask to the origin at a full 1500×1500 rect before each move, so every
        // highlight animates in from the same starting frame.
        m_FingerFocusMask.transform.position = Vector3.zero;
        m_FingerFocusMask.SetRect(0, 0, 1500, 1500);
        // Passes the amount to shrink, not the final size. Example: i_x = 230 gives 1500 − 230 =
        // 1270, which MoveFocusMask takes away from 1500 to end at 230.
        StartCoroutine(MoveFocusMask(i_Position, 1500-i_x, 1500-i_y));
    }

    /// <summary>
    /// Shrinks the mask rect and slides it toward the target as timer goes from 0 to 1. Example
    /// with i_X = 1270: at timer 0.5 the width is 1500 − floor(635) = 865.
    /// </summary>
    private IEnumerator MoveFocusMask(Vector3 i_NewPosition, float i_X, float i_Y)
    {
        float timer = 0;
        while (timer <= 1)
        {
            timer = Mathf.Min(1, timer);
            m_FingerFocusMask.SetRect(0, 0,
                1500 - Mathf.FloorToInt(timer * i_X),
                1500 - Mathf.FloorToInt(timer * i_Y));
            m_FingerFocusMask.transform.position = Vector3.MoveTowards(
                m_FingerFocusMask.transform.position, i_NewPosition, timer);
            yield return new WaitForFixedUpdate();
            // The timer gains deltaTime × 2.3 after each wait, so the animation takes roughly 1 /
            // 2.3 ≈ 0.43 s of game time.
            timer += Time.deltaTime * 2.3f;
        }
        // Snaps to the exact target and final size, because the loop exits before timer lands
        // exactly on 1. Opening m_isPanelClose lets the next tap reach ClosePanelMask.
        m_FingerFocusMask.transform.position = i_NewPosition;
        m_FingerFocusMask.SetRect(i_NewPosition.x, i_NewPosition.y, 1500 - i_X, 1500 - i_Y); 
        m_isPanelClose = true;
    }

    /// <summary>
    /// Places the hint label at a local position and shows it. ClosePanelMask hides it again after
    /// every handled tap.
    /// </summary>
    public void SetFocusMessage(string i_Message, Vector3 i_LocalPos) {
        m_FocusMessage.transform.localPosition = i_LocalPos;
        m_FocusMessage.text = i_Message;
        m_FocusMessage.SetActive(true);
    }

    #region Step

    //選擇任務幫一
    private IEnumerator Step1()
    {
        // Every step starts only after the mission panel is hidden, either by Collect or by some
        // other code closing it.
        yield return new WaitWhile(() => m_MissonPanel.activeInHierarchy);

        //戰綿羊強化功能
        m_Progress = 0;
        // The tap target is a world-space object, so its position is divided by the sheep camera's
        // orthographic size before the finger and mask are placed on it. Step4 and Step6 convert
        // their positions the same way.
        SetFingerPos(PxTapGameControl.instance.m_NowBakemono.transform.position / PxTapGameControl.instance.m_SheepCamera.orthographicSize, 230, 230);
        SetFocusMessage(TextLocalization.Language.text("M8Step011"), new Vector3(0, 200, 0));

        // Stays at progress 0 until the player has at least 5 coins. Meanwhile each tap on the
        // mask goes to TouchDamage through case 0.
        yield return new WaitWhile(() => PXSave.instance.coin < 5);

        //綿羊開啟畫面
        StoryControl.instance.TeachOneStory(2);
        yield return new WaitWhile(() => StoryControl.GetIsPlayStory);

        m_Progress = 1;
        //選擇角色调整畫面
        m_BotHeroBtn.SetActive(true);
        SetFingerPos(m_Step1_BotHeroBtn.position, 230, 230);
        SetFocusMessage(TextLocalization.Language.text("M8Step012"), new Vector3(0, -450, 0));
        // Waits for the features panel to open, either because the player tapped the mask (case 1
        // opens it) or through some other path.
        yield return new WaitWhile(() => !PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.activeInHierarchy);
        //角色調整畫面
        m_Progress = 2;
        yield return new WaitForSeconds(0.5f);
        SetFingerPos(m_Step1_HeroLevelUp.m_LvBtn.transform.position, 230, 230);
        SetFocusMessage(TextLocalization.Language.text("M8Step013"), new Vector3(0, -80, 0));
        // Stays at progress 2 until the hero's m_CharacterLV reaches 2. Each tap in between calls
        // TeachLvUpClick through case 2.
        yield return new WaitWhile(() => HeroForm.instance.m_CharacterLV < 2);

        //提示獲得獎勵
        m_Progress = 3;
        // Uses a 235×235 hole for the close button, slightly larger than the usual 230.
        SetFingerPos(m_CloseBtn.transform.position, 235, 235);
        yield return new WaitWhile(() => PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.activeInHierarchy);

        //上傳任務進度
        if (!NewAtvice.TeachTrophy[0].achieved)
        {
            Loading.WaitShow();
            // Reporting follows the pattern used by every step: show the loading screen, store the
            // next TeachProgress value (here 1), then call BeforeReportBattle. The achieved check
            // keeps a replayed lesson from reporting again.
            PXSave.instance.TeachProgress = 1;
            PxTapGameControl.instance.BeforeReportBattle();
        }
    }
    //商城/升級英雄
    private IEnumerator Step2()
    {
        yield return new WaitWhile(() => m_MissonPanel.activeInHierarchy);

        m_Progress = 10;
        SetFingerPos(m_Step2_LevelInfo.transform.position, 250, 250);
        // Opens the level info panel right after placing the finger. A tap at progress 10 hides it
        // again through case 10, which ends this step's wait.
        m_Step2_LevelInfoPanel.SetActive(true);
        yield return new WaitWhile(() => m_Step2_LevelInfoPanel.activeInHierarchy);

        //上傳任務進度
        if (!NewAtvice.TeachTrophy[1].achieved)
        {
            Loading.WaitShow();
            PXSave.instance.TeachProgress = 2;
            PxTapGameControl.instance.BeforeReportBattle();
        }
    }
    //招喚簿/升級幫手
    private IEnumerator Step3()
    {
        yield return new WaitWhile(() => m_MissonPanel.activeInHierarchy);

        m_BotPetBtn.SetActive(true);
        // The guided flow runs only when the player has no pets. Otherwise the step skips straight
        // to reporting TeachProgress 3.
        if (PxTapGameControl.instance.m_PetCount <= 0)
        {
            StoryControl.instance.TeachOneStory(4);
            yield return new WaitWhile(() => StoryControl.GetIsPlayStory);

            //獲得商城禮金
            SprayCGValue.instance.SetCoin(5, 50d, m_GetCoinIcon.transform.position);

            // The 5-coin grant just before this line comes before the finger points at the pet
            // button.
            m_Progress = 20;
            SetFingerPos(m_Step3_BotPetBtn.position, 230, 230);
            SetFocusMessage(TextLocalization.Language.text("M8Step031"), new Vector3(0, -450, 0));
            yield return new WaitWhile(() => !PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.activeInHierarchy);
            yield return new WaitForSeconds(0.3f);

            m_Progress = 21;
            SetFingerPos(m_Step3_PetLevelUp.m_Btn.transform.position, 230, 230);
            SetFocusMessage(TextLocalization.Language.text("M8Step032"), new Vector3(0, -80, 0));
            // Stays at progress 21 until PetForm.GetPetState(0) reaches 1. Each tap calls
            // TeachCkickBtn through case 21.
            yield return new WaitWhile(() => PetForm.GetPetState(0) < 1);

            //獲得支援 / 第一時間到達招喚書購買頭幫手(battle會有停止報錯!!強制戰鬥!!)
            StoryControl.instance.TeachOneStory(5);
            yield return new WaitWhile(() => StoryControl.GetIsPlayStory);

            m_Progress = 22;
            SetFingerPos(m_CloseBtn.transform.position, 235, 235);
            yield return new WaitWhile(() => PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.activeInHierarchy);
        }

        // This check sits outside the pet-count block, so reporting also happens when the guided
        // part was skipped.
        if (!NewAtvice.TeachTrophy[2].achieved)
        {
            Loading.WaitShow();
            PXSave.instance.TeachProgress = 3;
            PxTapGameControl.instance.BeforeReportBattle();
        }
    }
    //神器功能
    private IEnumerator Step4()
    {
        yield return new WaitWhile(() => m_MissonPanel.activeInHierarchy);

        //獲得支援 / 在掉一隻是綿羊
        StoryControl.instance.TeachOneStory(6);
        yield return new WaitWhile(() => StoryControl.GetIsPlayStory);

        // Shows the reward sheep before placing the finger, because the finger's position is read
        // from m_Bakemono.
        m_Step4_RewardSheep.Show(1);

        //在第一時間掉出會飛動的綿羊
        SetFingerPos(m_Step4_RewardSheep.m_Bakemono.transform.position / PxTapGameControl.instance.m_SheepCamera.orthographicSize, 230, 230);
        SetFocusMessage(TextLocalization.Language.text("M8Step041"), new Vector3(0, -200, 0));

        m_Progress = 30;

        // Moves the mask and finger onto the flying sheep every frame until its object turns
        // inactive. A tap at progress 30 sends OnMouseDown to its FlyRewardButton.
        while (m_Step4_RewardSheep.m_Bakemono.activeSelf)
        {
            Vector3 i_pos = m_Step4_RewardSheep.m_Bakemono.transform.position / PxTapGameControl.instance.m_SheepCamera.orthographicSize;
            m_FingerFocusMask.transform.position = i_pos;
            m_Finger.transform.position = i_pos;
            yield return new WaitForEndOfFrame();
        }
        // Hides the hint, mask and finger here, because the exit from the loop does not depend on
        // ClosePanelMask's cleanup.
        m_FocusMessage.SetActive(false);
        m_FingerFocusObj.SetActive(false);
        m_Finger.SetClose();

        //上傳任務進度
        if (!NewAtvice.TeachTrophy[3].achieved)
        {
            Loading.WaitShow();
            PXSave.instance.TeachProgress = 4;
            PxTapGameControl.instance.BeforeReportBattle();
            // Also starts the reward fly-in coroutine on the game control, but only on this
            // first-time reporting path.
            StartCoroutine(PxTapGameControl.instance.FlyRewardShow());
        }
    }
    //改造神器
    private IEnumerator Step5()
    {
        yield return new WaitWhile(() => m_MissonPanel.activeInHierarchy);

        m_BotTimelimitShopBtn.SetActive(true);
        // The guided shop and equipment flow runs only while the total equipment level is 0 or
        // less.
        if (EquipmentForm.GetAllLv() <= 0)
        {
            //第一時間的神器用在角色身上，獲得支援 / 獲得第一件神器
            StoryControl.instance.TeachOneStory(7);
            yield return new WaitWhile(() => StoryControl.GetIsPlayStory);

            //購買神器
            m_Progress = 40;
            SetFingerPos(m_BotTimelimitShopBtn.transform.position, 230, 230);
            SetFocusMessage(TextLocalization.Language.text("M8Step051"), new Vector3(0, -200, 0));
            yield return new WaitWhile(() => !PXHUD.instance.TimeLimShopPanel.activeInHierarchy);
            yield return new WaitForSeconds(0.3f);

            m_Progress = 41;
            Vector3 _pos = PXHUD.instance.TimeLimShopPanel.GetComponent<EquipmentShop>().m_Item[0].transform.position;
            SetFingerPos(_pos, 230, 230);
            // The buy button's sprite color drives progress here: the wait lasts while it is gray,
            // then moves to 411. The next wait lasts while it is white, so the step goes on once
            // the color changes again after TeachBuyItem.
            yield return new WaitWhile(() => PXHUD.instance.TimeLimShopPanel.GetComponent<EquipmentShop>().m_Btn.GetComponent<UISprite>().color == Color.gray);
            m_Progress = 411;
            _pos = PXHUD.instance.TimeLimShopPanel.GetComponent<EquipmentShop>().m_BtnTxt.transform.position;
            SetFingerPos(_pos, 230, 230);
            yield return new WaitWhile(() => PXHUD.instance.TimeLimShopPanel.GetComponent<EquipmentShop>().m_Btn.GetComponent<UISprite>().color == Color.white);
            yield return new WaitForSeconds(1f);
            // Closes the shop itself if, one second after the purchase, it is still open, so that
            // the equipment button is not covered.
            if (PXHUD.instance.TimeLimShopPanel.activeInHierarchy)
                PXHUD.instance.TimeLimShopPanel.SetActive(false);

            m_Progress = 412;
            m_BotEquipmentBtn.SetActive(true);
            SetFingerPos(m_BotEquipmentBtn.transform.position, 230, 230);
            SetFocusMessage(TextLocalization.Language.text("M8Step052"), new Vector3(0, -450, 0));
            yield return new WaitWhile(() => !PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.activeInHierarchy);
            yield return new WaitForSeconds(0.3f);

            m_Progress = 413;
            SetFingerPos(m_Step5_EquipmentListBtn.transform.position, 230, 230);
            yield return new WaitWhile(() => !m_Step5_EquipmentListPanel.activeInHierarchy);
            yield return new WaitForSeconds(0.3f);

            m_Progress = 414;
            SetFingerPos(m_Step5_EquipmentStockBtn.transform.position, 230, 230);
            yield return new WaitWhile(() => !PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.gameObject.activeInHierarchy);
            yield return new WaitForSeconds(0.5f);

            m_Progress = 42;
            SetFingerPos(PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.m_ListBtn.transform.position, 230, 230);
            // Waits until the list transform's local y is at or below 181.6.
            yield return new WaitWhile(() => PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.m_ListT.localPosition.y > 181.6f);

            // Points at the first equipment button whose NewMask is active. If none is active,
            // m_Progress stays 42 and the finger stays on the list button.
            for (int i = 0; i < PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.m_EqBtn.Length; i++)
            {
                if (PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.m_EqBtn[i].NewMask.gameObject.activeInHierarchy)
                {
                    m_Progress = 43;
                    SetFingerPos(PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.m_EqBtn[i].Btn.transform.position, 230, 230);
                    break;
                }
            }
            // Then waits until the same list transform's y is at least 644.6.
            yield return new WaitWhile(() => PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.m_ListT.localPosition.y < 644.6f);
            yield return new WaitForSeconds(0.3f);

            m_Progress = 44;
            SetFingerPos(PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.m_EqItem.transform.position, 230, 230);
            // This wait follows the finger instead of a panel: it continues once the finger's
            // GameObject is inactive in the hierarchy, after a tap has been handled.
            yield return new WaitWhile(() => m_Finger.gameObject.activeInHierarchy);

            m_Progress = 45;
            SetFingerPos(PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.m_EmInfo.EditorBtn.transform.position, 230, 230);
            yield return new WaitWhile(() => !PxTapGameControl.instance.m_Clontrol.m_MapEditPanel.activeInHierarchy);

            m_Progress = 46;
            // Uses a wider 750×400 hole at a fixed world point. Case 46 does nothing beyond hiding
            // the finger, so the player finishes on the map edit panel, and the wait lasts until
            // that panel closes.
            SetFingerPos(new Vector3(0, 3.2f, 0) / PxTapGameControl.instance.m_SheepCamera.orthographicSize, 750f, 400f);
            SetFocusMessage(TextLocalization.Language.text("M8Step053"), new Vector3(0, 400, 0));
            yield return new WaitWhile(() => PxTapGameControl.instance.m_Clontrol.m_MapEditPanel.activeInHierarchy);
            yield return new WaitForSeconds(0.3f);

            m_Progress = 47;
            SetFingerPos(m_Step5_EquipmentCloseBtn.transform.position, 230, 230);
            yield return new WaitWhile(() => PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.gameObject.activeInHierarchy);
        }

        // Makes sure the equipment button is visible even when the guided block was skipped.
        if (!m_BotEquipmentBtn.activeInHierarchy)
            m_BotEquipmentBtn.SetActive(true);

        //上傳任務進度
        if (!NewAtvice.TeachTrophy[4].achieved)
        {
            Loading.WaitShow();
            PXSave.instance.TeachProgress = 5;
            PxTapGameControl.instance.BeforeReportBattle();
        }
    }
    //週BOSS，靈魂使魂
    private IEnumerator Step6()
    {
        yield return new WaitWhile(() => m_MissonPanel.activeInHierarchy);

        // Shows the daily boss button before the soul equipment check, so it stays visible
        // whichever branch runs.
        m_DailyBoss.SetActive(true);
        // The guided boss and soul flow runs only when the player owns no soul equipment.
        if (SoulEquipmentForm.instance.m_SolEmCount <= 0)
        {
            //獲得支援 / 成功打倒每日BOSS，打倒每資BOSS會獲得靈魂使
            StoryControl.instance.TeachOneStory(8);
            yield return new WaitWhile(() => StoryControl.GetIsPlayStory);

            m_Progress = 50;
            SetFingerPos(m_DailyBoss.transform.position, 200, 200);
            SetFocusMessage(TextLocalization.Language.text("M8Step061"), new Vector3(0, 150f, 0));
            // While the offline coin button is on screen, progress stays 50, and a tap only hides
            // the finger. Once that button is gone, the finger and message are shown again at the
            // daily boss button.
            if (PxTapGameControl.instance.m_Clontrol.m_OfflineCoinBtn.activeInHierarchy)
            {
                yield return new WaitWhile(() => PxTapGameControl.instance.m_Clontrol.m_OfflineCoinBtn.activeInHierarchy);
                m_Progress = 501;
                SetFingerPos(m_DailyBoss.transform.position, 200, 200);
                SetFocusMessage(TextLocalization.Language.text("M8Step062"), new Vector3(0, 150f, 0));
            }

            // Progress is set to 501 in both branches, so the next tap opens the daily boss panel
            // through case 501.
            m_Progress = 501;
            yield return new WaitWhile(() => !m_Step6_DailyBossPanel.activeInHierarchy);
            yield return new WaitForSeconds(0.3f);

            m_Progress = 502;
            SetFingerPos(m_Step6_WeekBossBtn.transform.position, 230, 230);
            SetFocusMessage(TextLocalization.Language.text("M8Step063"), new Vector3(0, 40f, 0));
            yield return new WaitWhile(() => !m_Step6_WeekBossPanel.m_Panel.activeInHierarchy);

            //週BOSS大廳
            m_Progress = 503;
            // Points slightly below the enter button, with a 300×300 hole. A tap at 503 calls
            // TeachEnterWeekBoss.
            SetFingerPos(PxTapGameControl.instance.m_Clontrol.m_EnterWeekBut.transform.position + Vector3.down * 0.06f, 300, 300);
            SetFocusMessage(TextLocalization.Language.text("M8Step064"), new Vector3(0, -115f, 0));

            // Waits for the daily boss panel to close, then half a second, then for the touch
            // panel. This ordering suggests the week boss scene has loaded before the finger is
            // placed on the boss.
            yield return new WaitWhile(() => m_Step6_DailyBossPanel.activeInHierarchy);
            yield return new WaitForSeconds(0.5f);
            yield return new WaitWhile(() => !PxTapGameControl.instance.m_TouchPanel.activeInHierarchy);

            // Reuses code 50 inside the battle, so taps only hide the finger. The player attacks
            // directly until the results UI and its back button are both active.
            m_Progress = 50;
            SetFingerPos(PxTapGameControl.instance.m_NowBakemono.transform.position / PxTapGameControl.instance.m_SheepCamera.orthographicSize, 230, 230);
            SetFocusMessage(TextLocalization.Language.text("M8Step065"), new Vector3(0, 250, 0));
            yield return new WaitWhile(() => !PxTapGameControl.instance.m_WeekBossResultsUI.gameObject.activeInHierarchy||
                !PxTapGameControl.instance.m_WeekBossResultsUI.m_BackBtn.activeInHierarchy);

            m_Progress = 51;
            SetFingerPos(PxTapGameControl.instance.m_WeekBossResultsUI.m_BackBtn.transform.position, 230, 230);
            SetFocusMessage(TextLocalization.Language.text("M8Step066"), new Vector3(0, -470, 0));
            yield return new WaitWhile(() => !PxTapGameControl.instance.m_TouchPanel.activeInHierarchy);

            //召喚書/灵魂方塊
            m_Progress = 52;
            m_BotPetSheepBtn.SetActive(true);
            SetFingerPos(m_BotPetSheepBtn.transform.position, 230, 230);

            yield return new WaitWhile(() => !m_Step6_SoulEmStockPanel.gameObject.activeInHierarchy);
            yield return new WaitForSeconds(0.3f);

            m_Progress = 53;
            SetFingerPos(m_Step6_SoulEmStockPanel.m_PageSwitchBtn[2].transform.position, 230, 230);
            // Waits on the finger's active state after TeachPageSwitech, in the same way as Step5
            // does at progress 44.
            yield return new WaitWhile(() => m_Finger.gameObject.activeInHierarchy);

            yield return new WaitForSeconds(0.3f);

            m_Progress = 54;
            // Chooses the first soul item that has an active NewMask or a white icon. If none
            // matches, the finger keeps its previous target while progress is 54.
            for (int i = 0; i < m_Step6_SoulEmStockPanel.m_SolEmItems.Length; i++)
            {
                if (m_Step6_SoulEmStockPanel.m_SolEmItems[i].NewMask.activeInHierarchy || m_Step6_SoulEmStockPanel.m_SolEmItems[i].Icon.color == Color.white)
                {
                    SetFingerPos(m_Step6_SoulEmStockPanel.m_SolEmItems[i].transform.position, 230, 230);
                    break;
                }
            }
            yield return new WaitWhile(() => m_Finger.gameObject.activeInHierarchy);

            //左側選擇靈魂方塊 / 右側請綿羊進入召喚
            m_Progress = 55;
            SetFingerPos(m_Step6_SoulEmStockPanel.m_CallBtn.transform.position, 230, 230);
            yield return new WaitWhile(() => m_Finger.gameObject.activeInHierarchy);

            m_Progress = 56;
            SetFingerPos(m_Step6_SoulEmStockPanelClose.transform.position, 230, 230);
            yield return new WaitWhile(() => m_Step6_SoulEmStockPanel.gameObject.activeInHierarchy);

            //佈娃娃佈告欄
            yield return new WaitWhile(() => StoryControl.GetIsPlayStory);
        }

        // Shows the pet-sheep button even when the guided block was skipped.
        if (!m_BotPetSheepBtn.activeInHierarchy)
            m_BotPetSheepBtn.SetActive(true);

        //上傳任務進度
        if (!NewAtvice.TeachTrophy[5].achieved)
        {
            Loading.WaitShow();
            PXSave.instance.TeachProgress = 6;
            PxTapGameControl.instance.BeforeReportBattle();
        }
    }
    //最後一個神器購買點
    private IEnumerator Step7()
    {
        yield return new WaitWhile(() => m_MissonPanel.activeInHierarchy);

        // Shows the artifact button, then runs the guided purchase only when GetAFHaveCount is 0
        // or less.
        m_BotArtifactBtn.SetActive(true);
        if (ArtifactForm.instance.GetAFHaveCount() <= 0)
        {
            //指購買神器道具
            m_Progress = 60;
            SetFingerPos(m_BotArtifactBtn.transform.position, 230, 230);
            SetFocusMessage(TextLocalization.Language.text("M8Step071"), new Vector3(0, -450, 0));
            yield return new WaitWhile(() => !PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.activeInHierarchy);
            yield return new WaitForSeconds(0.3f);

            m_Progress = 61;
            SetFingerPos(m_Step7_BuyAFItem.transform.position, 230, 230);
            SetFocusMessage(TextLocalization.Language.text("M8Step072"), new Vector3(0, -50, 0));
            yield return new WaitWhile(() => !m_Step7_BuyAFItem.m_ShowPanel.gameObject.activeInHierarchy);
            // Waits a fixed 4 seconds after the show panel appears before starting story 9.
            yield return new WaitForSeconds(4f);

            StoryControl.instance.TeachOneStory(9);
            yield return new WaitWhile(() => StoryControl.GetIsPlayStory);

            m_Progress = 62;
            // Uses a 500×500 hole around the artifact icon. A tap at 62 calls TeachCloseAFShow,
            // which ends the wait on the show panel.
            SetFingerPos(m_Step7_BuyAFItem.m_ShowPanel.m_AFIcon.transform.position, 500, 500);
            SetFocusMessage(TextLocalization.Language.text("M8Step073"), new Vector3(0, -350, 0));
            yield return new WaitWhile(() => m_Step7_BuyAFItem.m_ShowPanel.gameObject.activeInHierarchy);
        }

        //上傳任務進度
        if (!NewAtvice.TeachTrophy[6].achieved)
        {
            Loading.WaitShow();
            PXSave.instance.TeachProgress = 7;
            PxTapGameControl.instance.BeforeReportBattle();
        }
    }
    //隨意功能&設定
    private IEnumerator Step8()
    {
        yield return new WaitWhile(() => m_MissonPanel.activeInHierarchy);

        // This step has no skip condition, so the settings flow runs every time.
        m_Progress = 70;

        instance.m_Setting.SetActive(true);
        SetFingerPos(m_Setting.transform.position, 300, 300);
        yield return new WaitWhile(() => !m_Step8_SettingPanel.activeInHierarchy);
        yield return new WaitForSeconds(0.3f);
        m_Progress = 71;
        SetFingerPos(m_Step8_TutorialBtn.transform.position, 230, 230);
        yield return new WaitWhile(() => !m_Step8_TutorialPanel.activeInHierarchy);

        m_Progress = 72;
        // Progress 72 has no case in ClosePanelMask. The step waits until both the tutorial panel
        // and the settings panel are closed before starting story 10.
        yield return new WaitWhile(() => m_Step8_TutorialPanel.activeInHierarchy || m_Step8_SettingPanel.activeInHierarchy);
        //跳出系統選取
        StoryControl.instance.TeachOneStory(10);

        yield return new WaitWhile(() => StoryControl.GetIsPlayStory);

        //上傳任務進度
        if (!NewAtvice.TeachTrophy[7].achieved)
        {
            Loading.WaitShow();
            PXSave.instance.TeachProgress = 8;
            PxTapGameControl.instance.BeforeReportBattle();

            // On first completion, also shows the rest of the top bar and the other-item and mail
            // buttons. This matches the all-achieved branch of InitUIState, because Step8 turned
            // on m_Setting earlier.
            instance.m_Friend.SetActive(true);
            instance.m_DailyTask.SetActive(true);
            instance.m_TrophyTask.SetActive(true);
            instance.m_DailyBoss.SetActive(true);
            instance.m_Rank.SetActive(true);

            instance.m_BotOtherItemBtn.SetActive(true);
            instance.m_BotMailBtn.SetActive(true);
        }
    }

    /// <summary>
    /// 解鎖新的招魂螵蛸
    /// </summary>
    public void Step9()
    {
        // A public entry point that is not started by SetState. It only shows the unlock object.
        m_Step9_UnlockHeroSheep.gameObject.SetActive(true);
    }
    #endregion

    public void ClosePanelMask()
    {
        // Ignores taps while the mask is still animating. Returning early also leaves the finger
        // and message on screen.
        if (!m_isPanelClose)
            return;

        // Runs the action that the current step is waiting for, then hides the hint, mask and
        // finger. Codes with no case, such as 72, only hide them.
        switch (m_Progress)
        {
            #region TouchPanel 戳東西
            case 0://TouchPanel 戳東西
                // At progress 0, the tap is passed to the game as a touch on the panel.
                PxTapGameControl.instance.TouchDamage("Touch_Panel", false);
                break;
            #endregion

            #region BotBtn選角色按鈕

            case 1://選角色按鈕
                MasterAudio.PlaySoundAndForget("Click");
                // Cases 1, 20, 412 and 60 open the features panel with one field shown. They set
                // m_NowMenu to 0, 1, 4 and 2, open that field, close the other four, and move
                // m_info to y −5000.
                PxTapGameControl.instance.m_NowMenu = 0;
                PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.SetActive(true);
                PxTapGameControl.instance.m_Clontrol.m_CharacterSkillField.OpenUI();
                PxTapGameControl.instance.m_Clontrol.m_SummonPetField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_ArtifactField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_OtherItemField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_EquipmentField.CloseUI();

                PxTapGameControl.instance.m_Clontrol.m_info.transform.localPosition = new Vector3(0, -5000, 0);
                break;

            #endregion

            #region 選角色升級按鈕

            case 2://選角色升級按鈕
                // Calls the hero item's tutorial level-up click. Step1 keeps repeating this case
                // until m_CharacterLV reaches 2.
                m_Step1_HeroLevelUp.TeachLvUpClick();
                break;

            #endregion

            #region 關閉角色畫面

            case 3:
                // Closes the features panel and restores m_info to y −100, which ends Step1's
                // final wait.
                PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.SetActive(false);
                PxTapGameControl.instance.m_Clontrol.m_info.transform.localPosition = new Vector3(0, -100, 0);
                break;

            #endregion

            #region 關閉獎勵面板，移到離開大廳按鈕
            case 10:
                m_Step2_LevelInfoPanel.SetActive(false);
                break;
            #endregion

            #region 選召喚簿按鈕
            case 20:
                MasterAudio.PlaySoundAndForget("Click");
                PxTapGameControl.instance.m_NowMenu = 1;
                PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.SetActive(true);
                PxTapGameControl.instance.m_Clontrol.m_CharacterSkillField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_SummonPetField.OpenUI();
                PxTapGameControl.instance.m_Clontrol.m_ArtifactField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_OtherItemField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_EquipmentField.CloseUI();

                PxTapGameControl.instance.m_Clontrol.m_info.transform.localPosition = new Vector3(0, -5000, 0);
                break;
            #endregion

            #region 幫手升級按鈕
            case 21:
                m_Step3_PetLevelUp.TeachCkickBtn();
                break;
            #endregion

            #region 關閉佈告欄
            case 22:
                PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.SetActive(false);
                PxTapGameControl.instance.m_Clontrol.m_info.transform.localPosition = new Vector3(0, -100, 0);
                break;
            #endregion

            #region 綿羊點擊獲得支援
            case 30:
                // Triggers the flying sheep's own mouse-down handler, so collecting it follows the
                // normal tap path.
                m_Step4_RewardSheep.m_Bakemono.GetComponent<FlyRewardButton>().OnMouseDown();
                break;
            #endregion

            #region 開啟購買神器面板
            case 40:
                PXHUD.instance.TimeLimShopPanel.SetActive(true);
                break;
            #endregion

            #region(開啟第一個神器)
            case 41:
                // Codes 41 and 411 call the shop's tutorial select and buy methods. Step5 tells
                // these two sub-steps apart by the buy button's sprite color.
                PXHUD.instance.TimeLimShopPanel.GetComponent<EquipmentShop>().TeachSelectItem();
                break;
            #endregion

            #region(購買第一個神器)
            case 411:
                PXHUD.instance.TimeLimShopPanel.GetComponent<EquipmentShop>().TeachBuyItem();
                break;
            #endregion

            #region 開啟神器欄位
            case 412://選神器架按鈕
                MasterAudio.PlaySoundAndForget("Click");
                PxTapGameControl.instance.m_NowMenu = 4;
                PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.SetActive(true);
                PxTapGameControl.instance.m_Clontrol.m_CharacterSkillField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_SummonPetField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_ArtifactField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_OtherItemField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_EquipmentField.OpenUI();

                PxTapGameControl.instance.m_Clontrol.m_info.transform.localPosition = new Vector3(0, -5000, 0);
                break;
            #endregion

            #region 開啟神器倉庫
            case 413:
                PxTapGameControl.instance.m_Clontrol.m_EquipmentField.TeachListOpen();
                break;

            case 414:
                PxTapGameControl.instance.m_Clontrol.m_EquipmentField.TeachOpenStock();
                break;

            #endregion

            #region 打開神器擺放介面
            case 42:
                PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.TeachOpenList();
                break;
            #endregion

            #region 神器按鈕
            case 43:
                PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.TeachListBtnClick();
                break;
            #endregion

            #region 神器介紹面板
            case 44:
                PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.TeachEmClick();
                break;
            #endregion

            #region 神器介紹面板
            case 45:
                PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.TeachOpenEditorUI();
                break;
            #endregion

            #region 神器提示
            case 46:
                // Nothing to do here: the player edits the map directly, and this tap only clears
                // the highlight.
                break;
            #endregion

            #region 神器提示
            case 47:
                MasterAudio.PlaySoundAndForget("Click");
                PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.gameObject.SetActive(false);
                break;
            #endregion

            #region 每日BOSS開啟每週BOSS
            case 50:
                // Progress 50 is used both while the offline coin button is shown and during the
                // week boss battle. In both places a tap only clears the highlight.
                break;
            #endregion

            #region 開啟每日BOSS面板
            case 501:
                m_Step6_DailyBossPanel.SetActive(true);
                break;
            #endregion

            #region 每週BOSS
            case 502:
                // Simulates a press on the radio switch for the week boss tab.
                m_Step6_WeekBossBtn.OnPress(true);
                break;
            #endregion

            #region 挑戰每週BOSS
            case 503:
                PxTapGameControl.instance.TeachEnterWeekBoss();
                break;
            #endregion

            #region 離開週BOSS場景
            case 51:
                // Exits the week boss scene as if its back button had been clicked. Step6 then
                // waits for the touch panel to come back.
                PxTapGameControl.instance.OnExitWeekClick(PxTapGameControl.instance.m_WeekBossResultsUI.m_BackBtn);
                break;
            #endregion

            #region 開啟裝備庫
            case 52:
                m_Step6_SoulEmStockPanel.OpenUI();
                break;
            #endregion

            #region 點擊靈魂道具
            case 53:
                m_Step6_SoulEmStockPanel.TeachPageSwitech();
                break;
            #endregion

            #region 點擊靈魂道具
            case 54:
                m_Step6_SoulEmStockPanel.TeachSolEm();
                break;
            #endregion

            #region 使魂
            case 55:
                m_Step6_SoulEmStockPanel.TeachCallSheepToMap();
                break;
            #endregion

            #region 關閉靈魂裝備欄
            case 56:
                m_Step6_SoulEmStockPanel.gameObject.SetActive(false);
                break;
            #endregion

            #region 開啟改造神器欄
            case 60:
                MasterAudio.PlaySoundAndForget("Click");
                PxTapGameControl.instance.m_NowMenu = 2;
                PxTapGameControl.instance.m_Clontrol.m_FeaturesPanelUI.SetActive(true);
                PxTapGameControl.instance.m_Clontrol.m_CharacterSkillField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_SummonPetField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_ArtifactField.OpenUI();
                PxTapGameControl.instance.m_Clontrol.m_OtherItemField.CloseUI();
                PxTapGameControl.instance.m_Clontrol.m_EquipmentField.CloseUI();

                PxTapGameControl.instance.m_Clontrol.m_info.transform.localPosition = new Vector3(0, -5000, 0);
                break;
            #endregion

            #region 購買神器表格
            case 61:
                m_Step7_BuyAFItem.TeachBuyAF();
                break;
            #endregion

            #region 關閉神器面板
            case 62:
                m_Step7_BuyAFItem.m_ShowPanel.TeachCloseAFShow();
                break;
            #endregion

            #region 開啟設定
            case 70:
                m_Step8_SettingPanel.SetActive(true);
                break;
            #endregion

            #region 開啟設定
            case 71:
                m_Step8_TutorialPanel.SetActive(true);
                break;
            #endregion
        }
        // This cleanup runs after every handled tap, including codes with no case.
        m_FocusMessage.SetActive(false);
        m_FingerFocusObj.SetActive(false);
        m_Finger.SetClose();
    }

    public void Collect()
    {
        // An achieved mission asks the server to claim its trophy by name, and OnCollect runs with
        // the result. An unfinished mission just hides the panel, which lets the waiting step
        // coroutine go on.
        if (NewAtvice.TeachTrophy[m_MissonIdx].achieved)
        {
            Loading.WaitShow();
            ElbeTix.GameServer.trophyQuery(NewAtvice.TeachTrophy[m_MissonIdx].TrophyName, OnCollect);
        }
        else
            m_MissonPanel.SetActive(false);
    }

    /// <summary>
    /// 領獎勵，並判定是否還有下一個任務，重置面板
    /// </summary>
    /// <param name="error"></param>
    /// <param name="message"></param>
    private void OnCollect(string error, string message)
    {
        // On failure (a non-null error), the loading screen is hidden and nothing else changes:
        // the panel stays open and collected stays false.
        Loading.Hide();
        if (error == null)
        {
            // Marks the trophy as collected locally once the server accepts the claim.
            NewAtvice.TeachTrophy[m_MissonIdx].collected = true;

            ElbeTix.Reward reward = NewAtvice.TeachTrophy[m_MissonIdx].reward;

            MasterAudio.PlaySoundAndForget("Get");
            if (reward.rewardType == 0)
            {
                // rewardEnum 0 sprays coins and 2 sprays gems, both at their icon positions. Any
                // other value plays the sound but sprays nothing.
                if (reward.rewardEnum == 0)
                    SprayCGValue.instance.SetCoin(reward.amount, reward.amount, m_GetCoinIcon.transform.position);
                else if (reward.rewardEnum == 2)
                    SprayCGValue.instance.SetGem(reward.amount, 1d, m_GetGemIcon.transform.position);
                
                // Mission 5's extra Tc is granted inside the rewardType 0 check, so it depends on
                // that mission's reward type.
                if (m_MissonIdx == 5)
                    SprayCGValue.instance.SetTC(1, 1d, m_GetTcIcon.transform.position);
            }

            m_Finger.SetClose();
            // Chains to the next mission when the level gate passes: index 0 always does; 1 needs
            // NowLevel ≥ 2, 2 needs ≥ 4, 3 needs ≥ 6, 4 needs ≥ 8, and 5 and 6 need ≥ 9. Example:
            // finishing mission 2 at level 3 only closes the panel, while at level 4 it opens
            // mission 3.
            if (m_MissonIdx == 0)
            {
                Open(NewAtvice.TeachTrophy[m_MissonIdx + 1].TrophyName, m_MissonIdx + 1);
            }
            else if (m_MissonIdx == 1 && (int)PXSave.instance.NowLevel >= 2)
            {
                Open(NewAtvice.TeachTrophy[m_MissonIdx + 1].TrophyName, m_MissonIdx + 1);
            }
            else if (m_MissonIdx == 2 && (int)PXSave.instance.NowLevel >= 4)
            {
                Open(NewAtvice.TeachTrophy[m_MissonIdx + 1].TrophyName, m_MissonIdx + 1);
            }
            else if (m_MissonIdx == 3 && (int)PXSave.instance.NowLevel >= 6)
            {
                Open(NewAtvice.TeachTrophy[m_MissonIdx + 1].TrophyName, m_MissonIdx + 1);
            }
            else if (m_MissonIdx == 4 && (int)PXSave.instance.NowLevel >= 8)
            {
                Open(NewAtvice.TeachTrophy[m_MissonIdx + 1].TrophyName, m_MissonIdx + 1);
            }
            else if (m_MissonIdx == 5 && (int)PXSave.instance.NowLevel >= 9)
            {
                Open(NewAtvice.TeachTrophy[m_MissonIdx + 1].TrophyName, m_MissonIdx + 1);
            }
            else if (m_MissonIdx == 6 && (int)PXSave.instance.NowLevel >= 9)
            {
                Open(NewAtvice.TeachTrophy[m_MissonIdx + 1].TrophyName, m_MissonIdx + 1);
            }
            else if (m_MissonIdx >= 7 && (int)PXSave.instance.NowLevel >= 9)
            {
                // Index 7 or higher at level 9 or above closes the panel and calls FinishCheckin.
                m_MissonPanel.SetActive(false);

                PXHUD.instance.FinishCheckin();
            }
            else
            {
                // The level gate failed, so the panel is closed without opening the next mission.
                m_MissonPanel.SetActive(false);
            }
        }
    }
}
