// Wiring the scene made for the stories, the tutorial missions, the soul sheep and the wardrobe.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupSoul()
    {
        HeroSoulEquipmentStock stock = (HeroSoulEquipmentStock)One(typeof(HeroSoulEquipmentStock));
        TeachTask teach = (TeachTask)One(typeof(TeachTask));
        // The page tabs are named as the stock reads them; the first card is the grid's first row.
        for (int i = 0; i < stock.m_PageSwitchBtn.Length; i++) { stock.m_PageSwitchBtn[i].name = "Btn" + (i + 1); }
        stock.m_SolEmItems = new[] { stock.m_SolEmItem };
        // The bottom bar's soul sheep button opens the stock, its close button shuts it.
        teach.m_BotPetSheepBtn.AddComponent<UIButton>().onClick.Add(new EventDelegate(stock, "OpenUI"));
        teach.m_Step6_SoulEmStockPanelClose.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => stock.gameObject.SetActive(false)));
    }

    static partial void SetupStory()
    {
        TeachTask teach = (TeachTask)One(typeof(TeachTask));
        // The mission panel holds its texts, rewards and button.
        foreach (Component part in new Component[] { teach.m_RewardTxt, teach.m_GetCoinIcon.transform, teach.m_GetCoinTxt,
            teach.m_GetGemIcon.transform, teach.m_GetGemTxt, teach.m_GetTcIcon.transform, teach.m_GetTcTxt, teach.m_CollectBtn.transform,
            teach.m_MissonNameTxt, teach.m_MissonMessage, teach.m_RewardGrid, teach.m_TeachTipTxt })
        {
            part.transform.SetParent(teach.m_MissonPanel.transform, false);
        }
        // The mission panel's button and the focus mask's click.
        teach.m_CollectBtn.AddComponent<UIButton>().onClick.Add(new EventDelegate(teach, "Collect"));
        teach.m_FingerFocusObj.AddComponent<BoxCollider>();
        teach.m_FingerFocusObj.AddComponent<UIButton>().onClick.Add(new EventDelegate(teach, "ClosePanelMask"));
        // The flying coin, gem and crystal pieces, hidden until paid out.
        SprayCGValue spray = (SprayCGValue)One(typeof(SprayCGValue));
        spray.m_GemObj.m_Category = 1;
        spray.m_AFObj.m_Category = 2;
        foreach (BezierLine piece in new[] { spray.m_CoinObj, spray.m_GemObj, spray.m_AFObj }) { piece.gameObject.SetActive(false); }
        // The rewards flash the gem and crystal labels.
        UI_Control ui = (UI_Control)One(typeof(UI_Control));
        foreach (UILabel label in new[] { ui.m_GemLabel, ui.m_AFLabel })
        {
            if (label.GetComponent<UIMove>() == null) { label.gameObject.AddComponent<UIMove>().fadeInSpeed = 2f; }
        }
    }
}
