/*
 * Shows the result panel after a weekly boss challenge, built from the server's reply JSON: title,
 * total damage, remaining boss HP, CP level and progress, and the reward. OpenUI hides the
 * Continue and Back buttons, grants the reward locally, saves, then animates the CP bar and, if
 * cpmax rose, a level-up marker. CheckBossExit brings the buttons back once the current monster is
 * gone. Until NewAtvice.TeachTrophy[5] is achieved, the reward is always shown as equipment.
 * TipBuyCPItem starts a gem purchase that chains two server calls, then updates the CP display
 * here and on both boss tabs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class WeekBossChallengeResults : MonoBehaviour {

public UILabel m_TitleTxt;
public UILabel m_TotalDMGTxt;
public UILabel m_WBLeftHPTxt;

public GameObject m_EquipmentItem;
public UITexture m_EquipmentIcon;
public UISprite m_EquipmentForm;

public GameObject m_TCItem;
public UILabel m_TCItemCount;
public UILabel m_CPLvTxt;
public UILabel m_CPValueTxt;
public UIProgressBar m_CPExp;
public UISprite m_CPLvUP;

public GameObject m_ContinueBtn;
public GameObject m_BackBtn;

/// <summary>
/// These mirror cpInfo's cp and cpmax from the latest reply.
/// </summary>
public int m_CP;
public int m_CPMax;

public int m_UseCP;


/// <summary>
/// Rise rate of the level-up marker, multiplied by Time.deltaTime each step.
/// </summary>
float Speed = 80.0f;
	// Use this for initialization
void Start () {
        UIEventListener.Get(m_ContinueBtn).onClick = PxTapGameControl.instance.OnKeepEnterWeekClick;
        UIEventListener.Get(m_BackBtn).onClick = PxTapGameControl.instance.OnExitWeekClick;
}

public void OpenUI(SimpleJSON.JSONClass i_Json, double i_TotalDMG, string i_WBName, double i_WBLeftHP, double i_WBHPMax, int i_CPMax, int i_UseCP)
{
        // Hidden until CheckBossExit sees the current monster leave the hierarchy.
        m_ContinueBtn.SetActive(false);
        m_BackBtn.SetActive(false);

        // Text part
        if (i_Json["reward"][0]["type"] == null || i_Json["reward"][0]["qty"].AsInt <= 0)
        {
            // A missing type or a qty of 0 or less counts as no reward and selects the first
            // title; any other reply selects the second.
            m_TitleTxt.text = TextLocalization.Language.text("cohtap823");
        }else
        {
            m_TitleTxt.text = TextLocalization.Language.text("cohtap822");
        }
    
    m_TotalDMGTxt.text = TextLocalization.Language.text("cohtap816").Replace("[dmg]", ACValue.instance.SetString(i_TotalDMG));
	m_WBLeftHPTxt.text = TextLocalization.Language.text("cohtap817").Replace("[hp]",ACValue.instance.SetString(i_WBLeftHP) + " / " + ACValue.instance.SetString(i_WBHPMax));

	m_CP = i_Json["cpInfo"]["cp"].AsInt;
 	m_CPMax = i_Json["cpInfo"]["cpmax"].AsInt;
	m_UseCP = i_UseCP;

	// The level shown is cpmax itself, so a cpmax above i_CPMax means a level up.
	m_CPLvTxt.text = "Lv." + i_Json["cpInfo"]["cpmax"];
	m_CPValueTxt.text = i_Json["cpInfo"]["cp"] + " / " + i_Json["cpInfo"]["cpmax"];
	// The bar starts empty, and ExpUp fills it to cpxp / cpnext, e.g. 30 / 120 gives 0.25.
	m_CPExp.value = 0;

	// Item part
    if (NewAtvice.TeachTrophy[5].achieved)
    {
        // With the tutorial trophy done, the reply's own reward is granted as it is.
        if (i_Json["reward"][0]["type"] == null || i_Json["reward"][0]["qty"].AsInt <= 0)
        {
            m_EquipmentItem.SetActive(false);
            m_TCItem.SetActive(false);
        }
        else if (i_Json["reward"][0]["type"].AsInt == 0)
        {
            // Type 0 is TransCrystal, added to the save by qty; any other type is the equipment
            // named by result.
            MasterAudio.PlaySoundAndForget("WABossWin", 1.0f, null, 0.0f, null);
            m_EquipmentItem.SetActive(false);
            m_TCItem.SetActive(true);
            m_TCItemCount.text = "x" + i_Json["reward"][0]["qty"];

            PXSave.earnCurrency(InGameCurrency.TransCrystal, i_Json["reward"][0]["qty"].AsInt);
        }
        else
        {
            MasterAudio.PlaySoundAndForget("WABossWin", 1.0f, null, 0.0f, null);
            m_EquipmentItem.SetActive(true);
            m_TCItem.SetActive(false);
            m_EquipmentIcon.mainTexture = SetItemIconName(i_Json["reward"][0]["result"]);
            m_EquipmentForm.spriteName = SetItemFormName(i_WBName);
            string tss = i_Json["reward"][0]["result"];
            SoulEquipmentForm.AddSolEm(tss, 1);
        }

        this.gameObject.SetActive(true);
        PXSave.save(true);

        StartCoroutine(CheckBossExit());
        StartCoroutine(ExpUp((float)i_Json["cpInfo"]["cpxp"].AsFloat / (float)i_Json["cpInfo"]["cpnext"].AsFloat));
        
        // i_CPMax is the max before this challenge; the level-up animation runs until the panel is
        // deactivated.
        if (m_CPMax > i_CPMax)
        {
            m_CPLvUP.enabled = true;
            StartCoroutine(CPLvUpAnimation());
        }
        else
        {
            m_CPLvUP.enabled = false;
        }

        // This second pass over the same reward only plays the pickup sound and effect at the
        // item's slot; no reward plays nothing.
        if (i_Json["reward"][0]["type"] == null || i_Json["reward"][0]["qty"].AsInt <= 0)
        {
        }
        else if (i_Json["reward"][0]["type"].AsInt == 0)
        {
            MasterAudio.PlaySoundAndForget("Get", 1.0f, null, 0.0f, null);
            GFX BuyitemEffect = ObjectPool.instance.GetObj<GFX>("BuyItem");
            BuyitemEffect.Setup(m_TCItem.transform.position);
        }
        else if(i_Json["reward"][0]["type"].AsInt == 1)
        {
            MasterAudio.PlaySoundAndForget("Get", 1.0f, null, 0.0f, null);
            GFX GetitemEffect = ObjectPool.instance.GetObj<GFX>("EMEranA");
            GetitemEffect.Setup(m_EquipmentItem.transform.position);
        }
    }
    else
    {
        // Tutorial: the first weekly boss always gives its equipment
        if (i_Json["reward"][0]["type"].AsInt == 0)
        {
            // A crystal reply during the tutorial is turned into equipment: SP in the boss name is
            // swapped for SOL and that item is bought through the server. On error only a notice
            // appears, and the panel is not opened.
            string eranItem = i_WBName.Replace("SP", "SOL");
            ElbeTix.GameServer.itemQuery(new ElbeTix.ItemQuery(ElbeTix.ItemAction.buy, eranItem, 1), (string err, string message) =>
            {
                if (err != null)
                {
                    TextEffect.Notice(TextLocalization.Language.text("reportFail"));
                    return;
                }

                MasterAudio.PlaySoundAndForget("WABossWin", 1.0f, null, 0.0f, null);
                m_EquipmentItem.SetActive(true);
                m_TCItem.SetActive(false);
                m_EquipmentIcon.mainTexture = SetItemIconName(eranItem);
                m_EquipmentForm.spriteName = SetItemFormName(i_WBName);
                SoulEquipmentForm.AddSolEm(eranItem, 1);

                // Runs inside the server callback, so the panel opens only after the purchase
                // succeeds.
                ShowEquipmentReward(i_Json, i_CPMax);
            });
        }
        else
        {
            MasterAudio.PlaySoundAndForget("WABossWin", 1.0f, null, 0.0f, null);
            m_EquipmentItem.SetActive(true);
            m_TCItem.SetActive(false);
            string result = i_Json["reward"][0]["result"];
            m_EquipmentIcon.mainTexture = SetItemIconName(result);
            m_EquipmentForm.spriteName = SetItemFormName(i_WBName);
            SoulEquipmentForm.AddSolEm(result, 1);

            ShowEquipmentReward(i_Json, i_CPMax);
        }
    }
}

/// <summary>
/// Shared tail of both tutorial branches: the same steps as the normal path, but it always plays
/// the equipment pickup effect.
/// </summary>
void ShowEquipmentReward(SimpleJSON.JSONClass i_Json, int i_CPMax)
{
    this.gameObject.SetActive(true);
    PXSave.save(true);

    StartCoroutine(CheckBossExit());
    StartCoroutine(ExpUp(i_Json["cpInfo"]["cpxp"].AsFloat / i_Json["cpInfo"]["cpnext"].AsFloat));

    if (m_CPMax > i_CPMax)
    {
        m_CPLvUP.enabled = true;
        StartCoroutine(CPLvUpAnimation());
    }
    else
    {
        m_CPLvUP.enabled = false;
    }

    MasterAudio.PlaySoundAndForget("Get", 1.0f, null, 0.0f, null);
    GFX GetitemEffect = ObjectPool.instance.GetObj<GFX>("EMEranA");
    GetitemEffect.Setup(m_EquipmentItem.transform.position);
}

IEnumerator CheckBossExit()
{
    // With no current monster, the buttons appear after one frame.
    if (PxTapGameControl.instance.m_NowBakemono != null)
    {
        yield return new WaitWhile(() => PxTapGameControl.instance.m_NowBakemono.gameObject.activeInHierarchy == true);
    }else
    {
        yield return null;
    }
    
    m_BackBtn.SetActive(true);
    m_ContinueBtn.SetActive(true);
}

IEnumerator CPLvUpAnimation()
{
    // y starts at 0, so the first step snaps the marker to -44. It then climbs by Time.deltaTime ×
    // Speed per step, is held at 0 for one step, and snaps back.
    float y = 0.0f;
    while (true)
    {
        if (y >= 0.0f)
        {
            y = -44.0f;
            m_CPLvUP.transform.localPosition = new Vector3(-60.0f, -44.0f, 0.0f);
        }
        else
        {
            y = y + Time.deltaTime * Speed;
            m_CPLvUP.transform.localPosition = new Vector3(-60.0f, Mathf.Min(0f, y), 0.0f);
        }
        yield return new WaitForFixedUpdate();
    }
}

IEnumerator ExpUp(float v)
{
    // A v of 0 or less skips the loop; otherwise, with v 0.5, the loop runs until the summed
    // deltaTime reaches 2.5, and the value then lands exactly on v.
    float expv = 0.0f;
    while (expv < v)
    {
        expv = expv + 0.2f * Time.deltaTime;
        m_CPExp.value = expv;
        yield return new WaitForFixedUpdate();
    }

    m_CPExp.value = v;
}

public void Close()
{
    this.gameObject.SetActive(false);
}

public void TipBuyCPItem()
{
    // [CP] in the prompt becomes the current m_CPMax; the price is the weekly boss UI's m_PayGem
    // in gems.
    ConfirmationWindow.Create(TextLocalization.Language.text("cohtap809").Replace("[CP]",m_CPMax.ToString()),
    new ItemCost(InGameCurrency.gem, (float)PxTapGameControl.instance.m_WeekBossUI.m_PayGem)
    , CheckBuyCPItem);
}

private void CheckBuyCPItem(bool value)
{
        if (!value)
                return;

        // Affordability is checked locally before any server call; gems are deducted only in
        // OnBuyCP, after both calls succeed.
        if (!PXSave.canAfford(new ItemCost(InGameCurrency.gem, (float)PxTapGameControl.instance.m_WeekBossUI.m_PayGem)))
        {
                TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
                return;
        }

        Loading.WaitShow();
        // Step one of two: buy the cpup item, then OnBuyCPItem asks the weekly boss service to
        // apply it.
        ElbeTix.GameServer.itemQuery(new ElbeTix.ItemQuery(ElbeTix.ItemAction.buy, "cpup", 1), OnBuyCPItem);
}

private void OnBuyCPItem(string err, string message)
{
        // A failure here ends the chain, so the overlay has to be hidden here.
        if (err != null)
        {
                Loading.Hide();
                TextEffect.Notice(TextLocalization.Language.text("reportFail"));
                return;
        }
        ElbeTix.GameServer.weeklyBossQuery(new ElbeTix.WeeklyBossQuery(ElbeTix.WeeklyBossAction.cpup, null, 1), OnBuyCP);
}

private void OnBuyCP(string err, string message)
{
        Loading.Hide();

        if (err != null)
        {
                TextEffect.Notice(TextLocalization.Language.text("reportFail"));
                return;
        }
        // A success with no message body changes nothing and charges nothing.
        if (message != null)
        {
                PXSave.pay(new ItemCost(InGameCurrency.gem, (float)PxTapGameControl.instance.m_WeekBossUI.m_PayGem));
            SimpleJSON.JSONClass result = (SimpleJSON.JSONClass)SimpleJSON.JSONClass.Parse(message);
            SimpleJSON.JSONClass tmp = (SimpleJSON.JSONClass)SimpleJSON.JSONClass.Parse(result["info"]["cpInfo"].ToString());

            m_CP = tmp["cp"].AsInt;
            m_CPMax = tmp["cpmax"].AsInt;
            // Set directly, without the ExpUp animation.
            m_CPExp.value = tmp["cpxp"].AsFloat / tmp["cpnext"].AsFloat;
            NguiUtil.SetText(m_CPLvTxt, "Lv." + m_CPMax);
            m_CPValueTxt.text = m_CP + " / " + m_CPMax;
            // The boss tabs share these points.
            PxTapGameControl.instance.m_WeekBossUI.SetCP(tmp);
            PxTapGameControl.instance.m_ActivityBossUI.SetCP(tmp);
        }

}

        public Texture SetItemIconName(string i_name)
        {
            // Swaps SOL for SP, then keeps the first five characters, e.g. SOL123x becomes SP123x
            // and then SP123; a shorter result makes Substring throw. Returns null when no texture
            // exists at that Resources path.
            i_name = i_name.Replace("SOL", "SP").Substring(0, 5);
            Texture a = Resources.Load<Texture2D>("SVN_Art_PNG/" + i_name);
            if (a != null)
                return a;

            return null;
        }


        public string SetItemFormName(string i_name)
        {
            // Reads the sixth character as a digit and subtracts 1: 1 gives Level1, 2 or 3 give
            // Level2, and anything else gives Level3; a non-digit makes int.Parse throw.
            int tmp = int.Parse(i_name.Substring(5, 1)) - 1;

            switch (tmp)
            {
                case 0:
                    return "Level1";
                case 1:
                    return "Level2";
                case 2:
                    return "Level2";
                case 3:
                    return "Level3";
                case 4:
                    return "Level3";
                default:
                    return "Level3";
            }
        }

}
