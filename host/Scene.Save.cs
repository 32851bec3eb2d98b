// Wiring the scene made for the login popups, the offline result, the server buff panel and the settings panel.
using System.Collections.Generic;
using System.Reflection;
using SystemSettings;
using UnityEngine;

public static partial class Scene
{
    static partial void SetupSave()
    {
        PXHUD hud = (PXHUD)One(typeof(PXHUD));
        UI_Control ui = (UI_Control)One(typeof(UI_Control));

        // The login popups: check-in, mail and bulletin each close with their button.
        Object.DestroyImmediate(hud.CheckinPanel);
        hud.CheckinPanel = One(typeof(CheckinTab)).gameObject;
        Closer(hud.CheckinPanel);
        if (hud.MailPanel.transform.Find("CloseBtn") == null) { Closer(hud.MailPanel); }
        EventPanel bulletin = hud.EventPanels;
        Closer(bulletin.gameObject);
        // The "don't show again today" tick.
        Tick(bulletin.m_ToggleBtn, bulletin.CheckShowState);

        // The offline result: its items slide in, the kill count is a text effect.
        OfflineAttack offline = hud.OfflineAttackPanel;
        foreach (GameObject item in offline.m_ItemObj) { item.AddComponent<UISprite>(); }
        foreach (GameObject text in offline.m_ItemTxt) { text.AddComponent<UILabel>(); }
        offline.m_GetCoinTxt.transform.SetParent(offline.m_ItemTxt[0].transform, false);
        offline.m_GetTransCrystalTxt.transform.SetParent(offline.m_ItemTxt[1].transform, false);
        Object.DestroyImmediate(offline.m_LevelUpCount.gameObject);
        offline.m_LevelUpCount = Child(offline.gameObject, "m_LevelUpCount").AddComponent<TextFx.TextFxNGUI>();

        // The server buff panel opens from the HUD's buff button.
        ServerBuffActivity buff = (ServerBuffActivity)One(typeof(ServerBuffActivity));
        Button(ui.m_ServerBuffBtn).AddComponent<OpenPanelButton>().m_Panel = buff.gameObject;
        Closer(buff.gameObject);
        for (int i = 0; i < buff.m_Item.Length; i++) { buff.m_BuffTxt[i].transform.SetParent(buff.m_Item[i].transform, false); }

        // The settings button (the tutorial's and the bottom bar's) opens the settings panel.
        TeachTask teach = (TeachTask)One(typeof(TeachTask));
        GameObject panel = teach.m_Step8_SettingPanel;
        panel.SetActive(false);
        Object.DestroyImmediate(teach.m_Setting);
        teach.m_Setting = ui.m_SettingBtn;
        // The other features the tutorial's missions open are the buttons the player presses too.
        string[] gates = { "m_Friend", "m_DailyTask", "m_TrophyTask", "m_DailyBoss", "m_Rank", "m_BotHeroBtn", "m_BotPetBtn", "m_BotEquipmentBtn",
            "m_BotArtifactBtn", "m_BotOtherItemBtn", "m_BotMailBtn" };
        GameObject[] pressed = { ui.m_FriendBtn, ui.m_DailyBtn, ui.m_TrophyBtn, ui.m_DailyBossBtn, ui.m_LeaderboardBtn, ui.m_ChUIMenuBut, ui.m_PetUIMenuBut,
            ui.m_EmUIMenuBut, ui.m_AFUIMenuBut, ui.m_OtUIMenuBut, One(typeof(NewMail)).gameObject };
        for (int i = 0; i < gates.Length; i++)
        {
            FieldInfo gate = typeof(TeachTask).GetField(gates[i]);
            Object.DestroyImmediate((GameObject)gate.GetValue(teach));
            gate.SetValue(teach, pressed[i]);
        }
        Closer(panel);
        GameObject page = Child(panel, "SettingPage");
        List<EventDelegate.Callback> shows = new List<EventDelegate.Callback>();
        foreach (string name in new[] { "story", "push", "zoom" }) { shows.Add(Toggle(page, name)); }
        Button(ui.m_SettingBtn).AddComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            foreach (EventDelegate.Callback show in shows) { show(); }
            OpenPanelButton.Open(panel);
        }));
        Button(Child(page, "SaveBtn")).AddComponent<ButtonSave>();
        GameObject video = Button(Child(page, "VideoBtn"));
        video.AddComponent<VideoSwitch>().m_txt = Child(video, "Label").AddComponent<UILabel>();
        Button(Child(page, "FanPageBtn")).AddComponent<URLOpenButton>().AndroidURL = "http://www.game.example/ShepherdSaga3";
        Button(Child(page, "LogoutBtn")).AddComponent<UIButton>().onClick.Add(new EventDelegate(hud, "Logout"));

        // The statistics page, and the two tabs that switch between it and the settings.
        AllStatistics stats = (AllStatistics)One(typeof(AllStatistics));
        stats.transform.SetParent(panel.transform, false);
        Button(Child(stats.gameObject, "ShareBtn")).AddComponent<UIButton>().onClick.Add(new EventDelegate(stats, "OnShareClick"));
        ButtonSW settingTab = Tab(panel, "SettingTab", page), statsTab = Tab(panel, "StatisticsTab", stats.gameObject);
        foreach (ButtonSW[] pair in new[] { new[] { settingTab, statsTab }, new[] { statsTab, settingTab } })
        {
            pair[0].SwButton = pair[1].MyButton;
            pair[0].SwButtonTxt = pair[1].MyButtonTxt;
            pair[0].SwLabel = pair[1].MyLabel;
        }
    }

    /// <summary>A tick for a yes/no setting; the returned call shows the setting's value on it.</summary>
    static EventDelegate.Callback Toggle(GameObject page, string setting)
    {
        FieldInfo field = typeof(SettingData).GetField(setting);
        GameObject go = Button(Child(page, setting + "Toggle"));
        UIToggle toggle = go.AddComponent<UIToggle>();
        UILabel label = Child(go, "Label").AddComponent<UILabel>();
        // SettingData.story true skips the stories: its tick shows the stories on.
        bool flip = setting == "story";
        EventDelegate.Callback show = () =>
        {
            toggle.value = (bool)field.GetValue(SettingData.instance) != flip;
            label.text = setting + (toggle.value ? " on" : " off");
        };
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            field.SetValue(SettingData.instance, !toggle.value != flip);
            show();
        }));
        return show;
    }

    /// <summary>A tab showing its page.</summary>
    static ButtonSW Tab(GameObject panel, string name, GameObject page)
    {
        GameObject go = Button(Child(panel, name));
        ButtonSW tab = go.AddComponent<ButtonSW>();
        tab.MyButton = go.GetComponent<UISprite>();
        tab.MyButtonTxt = Child(go, "Label").AddComponent<UILabel>();
        tab.MyButtonTxt.text = name.Replace("Tab", "");
        tab.MyLabel = page;
        tab.OnPix = new Vector2(200f, 80f);
        tab.OffPix = new Vector2(180f, 70f);
        return tab;
    }
}
