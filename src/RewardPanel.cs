/*
 * Shows a reward popup for one of three kinds ("skill", "coin" or "gem") and grants that reward
 * when the player collects it. OpenUI stores the kind and amount, shows the matching sub-panel,
 * and shows the close and see buttons. Collect swaps in the collect button; for gems it also asks
 * the game server for the amount, and CheckserverGem replaces the stored amount with the reply.
 * OnCollectBtn grants by kind, clears the shared state and hides the panel, so OpenUI must run
 * before either of the other two.
 */
using UnityEngine;

public class RewardPanel : MonoBehaviour
{
    public GameObject m_SkillUI;
    public GameObject m_CoinUI;
    public GameObject m_GemUI;

    public UILabel m_SkillTimeTxt;
    public UILabel m_SkillMsgTxt;
    public UILabel m_CoinTxt;
    public UILabel m_GemTxt;

    public GameObject m_CloseBtn;
    public GameObject m_SeeBtn;
    public GameObject m_CollectBtn;

    /// <summary>
    /// Amount to grant: set by OpenUI, replaced by the server reply for gems, and reset to 0 after
    /// collecting.
    /// </summary>
    private double Currency;
    /// <summary>
    /// Reward kind key; an empty or unknown value matches no case in either switch, so collecting
    /// then grants nothing.
    /// </summary>
    private string Type;

    void Awake()
    {
        // Only the see and collect buttons get handlers in this class.
        UIEventListener.Get(m_SeeBtn).onClick = OnSeeClick;
        UIEventListener.Get(m_CollectBtn).onClick = OnCollectBtn;
    }

    void OnCollectBtn(GameObject go)
    {
        switch (Type)
        {
            case "skill":
                PxTapGameControl.instance.m_FlyReward[0].m_HeroSkill[5].BuffSkill();
                break;
            case "coin":
                // Coins pass the full double amount, and the floating text is formatted by
                // ACValue.SetString.
                SprayCGValue.instance.SetCoin(10, Currency, WoolControl.Posinion);
                FloatTextPanel.FloatShow(ACValue.instance.SetString(Currency), 20, 1, new Vector3(0, 200, 0), 3, 2, new Vector3(0, 200, 0), true);
                break;
            case "gem":
                // The cast truncates, e.g. 7.9 becomes 7; after a failed server reply Currency is
                // 0, so no gems are granted.
                SprayCGValue.instance.SetGem((int)Currency, 1, WoolControl.Posinion);
                FloatTextPanel.FloatShow(Currency.ToString(), 20, 2, new Vector3(0, 200, 0), 3, 2, new Vector3(0, 200, 0), true);
                break;
            default:
                break;
        }

        // Clearing the state means a second collect click without a new OpenUI grants nothing.
        Type = string.Empty;
        Currency = 0;
        gameObject.SetActive(false);
    }

    void OnSeeClick(GameObject go)
    {
        ZallaDexAds.AdsController.instance.showUnityAd();
    }

    public void OpenUI(string i_Type, double earnCurrency)
    {
        Type = i_Type;
        Currency = earnCurrency;

        switch (i_Type)
        {
            case "skill":
                m_SkillUI.SetActive(true);
                m_CoinUI.SetActive(false);
                m_GemUI.SetActive(false);

                // The skill duration is scaled by (1 - m_Skill6_CD / 100) and halved, e.g. 30 with
                // 20 gives 30 * 0.8 / 2 = 12.
                m_SkillTimeTxt.text = TextLocalization.Language.text("cohtap021") + ":" + ((HeroSkillForm.GetDurationTime(5) * (1 - (ArtifactForm.instance.m_Skill6_CD / 100))) / 2).ToString() + TextLocalization.Language.text("sec");
                // The number shown is 200 times the current character's addition value, floored,
                // e.g. 1.37 gives 274.
                m_SkillMsgTxt.text = TextLocalization.Language.text("cohtap015") + Mathf.Floor(200 * HeroSkillForm.instance.m_HeroAddition[PxTapGameControl.instance.m_Character]) + TextLocalization.Language.text("cohtap016");
                break;
            case "coin":
                m_CoinUI.SetActive(true);
                m_GemUI.SetActive(false);
                m_SkillUI.SetActive(false);

                m_CoinTxt.text = TextLocalization.Language.text("getCoin") + ACValue.instance.SetString(earnCurrency);
                break;
            case "gem":
                m_GemUI.SetActive(true);
                m_SkillUI.SetActive(false);
                m_CoinUI.SetActive(false);

                // Gems show a fixed range rather than earnCurrency; the real amount is known only
                // after Collect's server reply.
                m_GemTxt.text = TextLocalization.Language.text("getGem") + "1 ~ 10";
                break;
            default:
                break;
        }

        // Every open starts in the pre-collect state: close and see are shown, collect is hidden.
        m_CloseBtn.SetActive(true);
        m_SeeBtn.SetActive(true);
        m_CollectBtn.SetActive(false);
        gameObject.SetActive(true);
    }

    public void Collect()
    {
        // Leaves the collect button as the only one of the three buttons shown.
        m_CloseBtn.SetActive(false);
        m_SeeBtn.SetActive(false);
        m_CollectBtn.SetActive(true);


        if (Type == "gem")
        {
            // The loading overlay stays until CheckserverGem hides it.
            Loading.Show();
            ElbeTix.GameServer.adGetGem(CheckserverGem);
        }
    }

    void CheckserverGem(string err, SimpleJSON.JSONClass message)
    {
        Loading.Hide();

        // On failure the amount becomes 0, so collecting grants no gems, and the label shows a
        // bare 0 without the localized prefix.
        if (err != null || message == null)
        {
            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
            Currency = 0;
            m_GemTxt.text = Currency.ToString();
            return;
        }

        // The server's getGem value replaces the amount passed to OpenUI.
        Currency = message["getGem"].AsDouble;
        m_GemTxt.text = TextLocalization.Language.text("getGem") + Currency.ToString();
    }
}
