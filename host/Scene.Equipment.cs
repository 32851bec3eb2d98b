// Wiring the scene made for the equipment: storage and map editing, bonus points, the shops and cash items.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupEquipment()
    {
        HeroEquipmentStock stock = (HeroEquipmentStock)One(typeof(HeroEquipmentStock));
        // The category list: buttons told apart by name, each with its new-item mask.
        for (int i = 0; i < stock.m_EqBtn.Length; i++)
        {
            stock.m_EqBtn[i].Btn = EquipButton(stock.m_ListT.gameObject, "Em" + (i + 1) + "xxBtn", null);
            stock.m_EqBtn[i].NewMask = Child(stock.m_EqBtn[i].Btn, "NewMask").AddComponent<UISprite>();
            stock.m_EqBtn[i].NewMask.gameObject.SetActive(false);
        }
        // The selected item's info and its Edit and Delete buttons.
        GameObject info = Child(stock.gameObject, "m_EmInfo");
        stock.m_EmInfo.Icon = Child(info, "Icon").AddComponent<UISprite>();
        stock.m_EmInfo.NameTxt = Child(info, "NameTxt").AddComponent<UILabel>();
        stock.m_EmInfo.LvTxt = Child(info, "LvTxt").AddComponent<UILabel>();
        stock.m_EmInfo.AbyTxt = Child(info, "AbyTxt").AddComponent<UILabel>();
        stock.m_EmInfo.EditorBtn = EquipButton(info, "EditorBtn", "Edit");
        stock.m_EmInfo.DeleteBtn = EquipButton(info, "DeleteBtn", "Delete");
        stock.m_EqItem.transform.SetParent(stock.m_Grid.transform, false);
        Closer(stock.gameObject);

        // The map editing bar: Apply and Cancel.
        UI_Control ui = (UI_Control)One(typeof(UI_Control));
        ui.m_MapEditPanel.SetActive(false);
        EquipButton(ui.m_MapEditPanel, "ApplyBtn", "Apply").AddComponent<UIButton>().onClick.Add(new EventDelegate(stock, "OnApplayClick"));
        EquipButton(ui.m_MapEditPanel, "CancelBtn", "Cancel").AddComponent<UIButton>().onClick.Add(new EventDelegate(stock, "OnCancelClick"));

        // The bonus-point panel lays its rows out in a grid.
        EquipmentLevelUP levelUp = (EquipmentLevelUP)One(typeof(EquipmentLevelUP));
        levelUp.m_Parent.gameObject.AddComponent<UIGrid>();
        levelUp.m_Item.transform.SetParent(levelUp.m_Parent, false);

        // The limited-time shop is the HUD's panel, opened from the bottom bar.
        EquipmentShop shop = (EquipmentShop)One(typeof(EquipmentShop));
        PXHUD hud = (PXHUD)One(typeof(PXHUD));
        if (hud.TimeLimShopPanel != shop.gameObject)
        {
            Object.DestroyImmediate(hud.TimeLimShopPanel);
            hud.TimeLimShopPanel = shop.gameObject;
        }
        TeachTask teach = (TeachTask)One(typeof(TeachTask));
        if (teach.m_BotTimelimitShopBtn.GetComponent<OpenPanelButton>() == null)
        {
            teach.m_BotTimelimitShopBtn.AddComponent<OpenPanelButton>().m_Panel = shop.gameObject;
        }
        Closer(shop.gameObject);
        // The gem shop opens from the HUD's gem counter.
        Shop gemShop = (Shop)One(typeof(Shop));
        EquipButton(hud.gameObject, "GemShopBtn", null).AddComponent<OpenPanelButton>().m_Panel = gemShop.gameObject;
        Closer(gemShop.gameObject);
        gemShop.m_Item.transform.SetParent(gemShop.m_Grid.transform, false);

        // Cash items: their gem prices, and each timer bar holding its fill and time.
        OtherItemField other = (OtherItemField)One(typeof(OtherItemField));
        int[] prices = { 30, 30, 20, 50, 20, 50, 100 };
        for (int i = 0; i < other.m_CashItem.Length; i++) { other.m_CashItem[i].m_Gem = prices[i]; }
        for (int i = 0; i < other.m_ProgressBar.Length; i++)
        {
            other.m_Progress[i].transform.SetParent(other.m_ProgressBar[i].transform, false);
            other.m_ProgressTxt[i].transform.SetParent(other.m_ProgressBar[i].transform, false);
            other.m_ProgressBar[i].SetActive(false);
        }

        // The map items' prefabs: the 7xx creatures wander, the 8xx ones are lasting effects.
        for (int i = 1; i <= 3; i++)
        {
            EquipmentMapAI ai = Resources.Load<EquipmentMapEdit>("Parfeb/Item/70" + i).gameObject.AddComponent<EquipmentMapAI>();
            ai.m_Anim = ai.gameObject.AddComponent<Animator>();
            ai.m_Speed = 1f;
            Resources.Load<EquipmentMapEdit>("Parfeb/Item/80" + i).gameObject.AddComponent<GFXS>();
        }
    }

    /// <summary>A new button, with its caption where it has one.</summary>
    static GameObject EquipButton(GameObject parent, string name, string caption)
    {
        GameObject go = Button(Child(parent, name));
        if (caption != null) { Child(go, "Label").AddComponent<UILabel>().text = caption; }
        return go;
    }
}
