// Wiring the scene made for the stories, the tutorial missions, the soul sheep and the wardrobe.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupSoul()
    {
        HeroSoulEquipmentStock stock = (HeroSoulEquipmentStock)One(typeof(HeroSoulEquipmentStock));
        TeachTask teach = (TeachTask)One(typeof(TeachTask));
        // A won piece's name, picture, frame and close sit in the panel its close hides, hidden till a piece is won.
        EquipmentEran eran = (EquipmentEran)One(typeof(EquipmentEran));
        foreach (Component part in new Component[] { eran.m_NameTxt, eran.m_Icon, eran.m_Form, eran.m_CloseBtn.transform })
        {
            part.transform.SetParent(eran.m_Panel.transform, false);
        }
        eran.m_Panel.SetActive(false);
        // The page tabs are buttons named as the stock reads them; the first card is the grid's first row.
        for (int i = 0; i < stock.m_PageSwitchBtn.Length; i++) { Button(stock.m_PageSwitchBtn[i]).name = "Btn" + (i + 1); }
        stock.m_SolEmItems = new[] { stock.m_SolEmItem };
        // The rarity list starts on N.
        stock.m_LevelSwitchBtn.value = "N";
        // Page one lists the day's new pieces; the other pages the grid and the chosen piece with its buttons.
        stock.m_DailyEarnSolEmObject.transform.SetParent(stock.m_Page1.transform, false);
        stock.m_DailyNewSolEmItem.transform.SetParent(stock.m_DailyEarnSolEmObject.transform, false);
        stock.m_DailyEranTxt.transform.SetParent(stock.m_Page1.transform, false);
        stock.m_SolEmObject.transform.SetParent(stock.m_Page234.transform, false);
        stock.m_SolEmItem.transform.SetParent(stock.m_SolEmObject.transform, false);
        foreach (Component part in new Component[] { stock.m_SolEmNameTxt, stock.m_SolEmLvTxt, stock.m_AllDamageTxt, stock.m_TouchDamageTxt,
            stock.m_CrityDamageTxt, stock.m_CrityTxt, stock.m_addCoinTxt, stock.m_MoneyCoinTxt, stock.m_CallBtn.transform,
            stock.m_CallBackBtn.transform, stock.m_RainBtn.transform })
        {
            part.transform.SetParent(stock.m_Page234.transform, false);
        }
        // The bottom bar's soul sheep button opens the stock, its close button shuts it.
        teach.m_BotPetSheepBtn.AddComponent<UIButton>().onClick.Add(new EventDelegate(stock, "OpenUI"));
        teach.m_Step6_SoulEmStockPanelClose.transform.SetParent(stock.transform, false);
        teach.m_Step6_SoulEmStockPanelClose.AddComponent<UIButton>().onClick.Add(new EventDelegate(() => stock.gameObject.SetActive(false)));
        // The soul sheep's prefabs walk the pasture at one unit a second.
        SimpleJSON.JSONNode form = SimpleJSON.JSONNode.Parse(((TextAsset)Resources.Load("Config/SoulEquipmentForm")).text);
        foreach (string kind in new[] { "LSP", "WSP", "ASP" })
        {
            for (int i = 0; i < form[kind].Count; i++) { Resources.Load<SoulEquipmentMapEdit>("Parfeb/SolItem/" + (string)form[kind][i]).m_Speed = 1f; }
        }

        // The wardrobe: category buttons by name, the animation arrows, the rename box, its own sheep to dress.
        PaperDollPanel doll = (PaperDollPanel)One(typeof(PaperDollPanel));
        for (int i = 0; i < doll.m_ItemListObj.Length; i++) { Button(doll.m_ItemListObj[i]).name = "ListItem (" + i + ")"; }
        doll.m_AnimSelectsArrow[0].name = "LeftArrow";
        doll.m_AnimSelectsArrow[1].name = "RightArrow";
        doll.m_PDItem.transform.SetParent(doll.m_PDItemObject.transform, false);
        doll.m_Rename.Panel = Child(doll.gameObject, "RenamePanel");
        doll.m_Rename.InputName = Child(doll.m_Rename.Panel, "InputName").AddComponent<UIInput>();
        doll.m_Rename.SaveButton = Button(Child(doll.m_Rename.Panel, "SaveButton"));
        doll.m_Rename.RenameButton = Button(Child(doll.gameObject, "RenameButton"));
        doll.m_PDSheep = Doll(Child(doll.gameObject, "m_PDSheep").AddComponent<PaperDollObj>());
        Closer(doll.gameObject);
        // The hero sheep's prefab: dressed parts, the pasture behaviour, and a tap on it opens the wardrobe.
        PaperDollObj hero = Doll(Resources.Load<PaperDollObj>("Parfeb/HeroSheep"));
        hero.gameObject.AddComponent<BoxCollider>();
        hero.gameObject.AddComponent<HeroSheepAI>();
        hero.gameObject.AddComponent<OpenPanelButton>().m_Panel = doll.gameObject;
    }

    /// <summary>A paper doll's four feet and two foot decorations.</summary>
    static PaperDollObj Doll(PaperDollObj doll)
    {
        doll.m_Foots = new SpriteRenderer[4];
        doll.m_FtD = new SpriteRenderer[2];
        for (int i = 0; i < 4; i++) { doll.m_Foots[i] = Child(doll.gameObject, "m_Foots" + i).AddComponent<SpriteRenderer>(); }
        for (int i = 0; i < 2; i++) { doll.m_FtD[i] = Child(doll.gameObject, "m_FtD" + i).AddComponent<SpriteRenderer>(); }
        return doll;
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
        // The settings panel's tutorial button opens the tutorial panel, which closes on its own button.
        teach.m_Step8_TutorialBtn.transform.SetParent(teach.m_Step8_SettingPanel.transform, false);
        Button(teach.m_Step8_TutorialBtn).AddComponent<OpenPanelButton>().m_Panel = teach.m_Step8_TutorialPanel;
        teach.m_Step8_TutorialPanel.SetActive(false);
        Closer(teach.m_Step8_TutorialPanel);
    }
}
