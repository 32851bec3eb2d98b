// Wiring the scene made for mail, VIP, ranking, guild, profile, friends, customer service and the room list.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupSocial()
    {
        UI_Control ui = (UI_Control)One(typeof(UI_Control));

        // Mail: the HUD's mail button opens the mailbox, which holds the list and the open mail.
        MailPanel mail = (MailPanel)One(typeof(MailPanel));
        // The list's first existing row becomes the row template: it moves into the scroll view,
        // and the old template object is destroyed before the field points at the row.
        MailController list = mail.mailController;
        list.transform.SetParent(mail.transform, false);
        list.gameObject.SetActive(true);
        MailButton row = list.buttons[0];
        row.transform.SetParent(list.scrollView.transform, false);
        Object.DestroyImmediate(list.buttonTemplate);
        list.buttonTemplate = row.gameObject;
        Button(row.gameObject);
        // The collect button and its label sit in the attachment area; the button gets a collider
        // so a touch can reach it.
        mail.collectButton.transform.SetParent(mail.attachment.transform, false);
        mail.collectLabel.transform.SetParent(mail.collectButton.transform, false);
        mail.collectButton.gameObject.AddComponent<BoxCollider>();
        mail.collectButton.onClick.Add(new EventDelegate(mail, "collectReward"));
        // The delete button is a plain object, so it gets a new UIButton to carry its click.
        mail.delButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(mail, "deleteMail"));
        // Tapping the new-mail object opens the mailbox.
        One(typeof(NewMail)).gameObject.AddComponent<OpenPanelButton>().m_Panel = mail.gameObject;

        // The HUD's trophy, daily and friend buttons are NewAtvice's; the VIP reward is on the daily panel.
        NewAtvice atvice = (NewAtvice)One(typeof(NewAtvice));
        // NewAtvice's own three buttons are destroyed and its fields pointed at UI_Control's, so
        // both scripts work on the same HUD buttons.
        Object.DestroyImmediate(atvice.m_TrophyBtn);
        Object.DestroyImmediate(atvice.m_DailyBtn);
        Object.DestroyImmediate(atvice.m_FriendBtn);
        atvice.m_TrophyBtn = ui.m_TrophyBtn;
        atvice.m_DailyBtn = ui.m_DailyBtn;
        atvice.m_FriendBtn = ui.m_FriendBtn;
        atvice.m_TrophyPanel.SetActive(false);
        atvice.m_DailyPanel.SetActive(false);
        Closer(atvice.m_TrophyPanel);
        Closer(atvice.m_DailyPanel);
        // The friend panel is swapped the same way for the MjFriend object.
        Object.DestroyImmediate(atvice.m_FriendPanel);
        atvice.m_FriendPanel = One(typeof(MjFriend)).gameObject;
        Closer(atvice.m_FriendPanel);
        // The "new" marks are hidden until CheckAtvice or CheckMail lights them.
        foreach (UISprite mark in new[] { atvice.m_NewTrophyMask, atvice.m_NewDailyMask, atvice.m_NewFriendMask, ((NewMail)One(typeof(NewMail))).m_NewMailMask })
        {
            mark.gameObject.SetActive(false);
        }
        VIPButt vip = (VIPButt)One(typeof(VIPButt));
        // Placed in the daily panel, which was just hidden, so the VIP reward shows only with it;
        // its Btn calls Collect.
        vip.transform.SetParent(atvice.m_DailyPanel.transform, false);
        vip.gameObject.SetActive(true);
        vip.Btn.AddComponent<UIButton>().onClick.Add(new EventDelegate(vip, "Collect"));

        // Ranking: the leaderboard button offers the week's event, or shows its ranking once in it.
        RankState state = (RankState)Part(ui, "m_LeaderboardBtn", typeof(RankState), ui.m_LeaderboardBtn);
        GameObject offer = state.m_IsGotoRankPanel, ranking = state.m_RankPanel;
        foreach (GameObject panel in new[] { offer, ranking })
        {
            // Both panels move to the scene root, out from under the leaderboard button, and start
            // hidden.
            panel.transform.SetParent(null, false);
            panel.SetActive(false);
        }
        Closer(offer);
        Closer(ranking);
        GotoRank go = (GotoRank)One(typeof(GotoRank));
        Button(go.gameObject);
        // The offer's go button sits in the offer and is given the offer as its m_CloseObj.
        go.transform.SetParent(offer.transform, false);
        go.gameObject.SetActive(true);
        go.m_CloseObj = offer;
        RankButton general = (RankButton)Part(state, "m_GeneralTab", typeof(RankButton)), rank = (RankButton)Part(state, "m_RankTab", typeof(RankButton));
        general.transform.SetParent(ranking.transform, false);
        rank.transform.SetParent(ranking.transform, false);
        rank.isType = RankButton.ButtonType.Rank;
        general.m_RankInfo.transform.SetParent(ranking.transform, false);
        // Both tabs share the general tab's info view: the rank tab's own one is destroyed and
        // replaced.
        Object.DestroyImmediate(rank.m_RankInfo.gameObject);
        rank.m_RankInfo = general.m_RankInfo;

        // Guild: one window, the player's guild or else the guild list.
        GuildControl guild = (GuildControl)One(typeof(GuildControl));
        GuildPanel mine = (GuildPanel)One(typeof(GuildPanel));
        GuildListPanel guilds = (GuildListPanel)One(typeof(GuildListPanel));
        // The guild window's placeholder panels give way to the real GuildPanel and
        // GuildListPanel, both moved inside it.
        Object.DestroyImmediate(guild.MyGuild);
        Object.DestroyImmediate(guild.GuildList);
        guild.MyGuild = mine.gameObject;
        guild.GuildList = guilds.gameObject;
        mine.transform.SetParent(guild.transform, false);
        guilds.transform.SetParent(guild.transform, false);
        SocialOpener("m_GuildBtn", guild.gameObject);
        Closer(guild.gameObject);
        // NGUI's clip region is centre x, y then width, height: here a 640 by 540 area centred on
        // the panel.
        guilds.myPanel.baseClipRegion = new Vector4(0f, 0f, 640f, 540f);
        guilds.createName.transform.SetParent(guilds.createPanel.transform, false);
        guilds.createPanel.SetActive(false);
        guilds.detailsPanel.SetActive(false);
        guilds.createButton.AddComponent<OpenPanelButton>().m_Panel = guilds.createPanel;
        // Each EventDelegate names a method on its target; submit and change on both the
        // create-name and search inputs go to GuildListPanel methods.
        guilds.createName.onSubmit.Add(new EventDelegate(guilds, "OnCreateSubmit"));
        guilds.search.onSubmit.Add(new EventDelegate(guilds, "OnSearchSubmit"));
        guilds.createName.onChange.Add(new EventDelegate(guilds, "OnCreateChange"));
        guilds.search.onChange.Add(new EventDelegate(guilds, "OnSearchChange"));
        guilds.cxlJoinButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(guilds, "CxlJoin"));
        guilds.button.joinButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(guilds.button, "ApplytoJoin"));
        Button(guilds.button.gameObject).AddComponent<UIButton>().onClick.Add(new EventDelegate(guilds.button, "ShowDetails"));
        guilds.button.transform.SetParent(guilds.panelTrans, false);
        // Makes AcceptBtn and RejectBtn under the applicant row, each calling the applicant's
        // method of the same name: AcceptBtn calls Accept.
        foreach (string answer in new[] { "Accept", "Reject" })
        {
            GameObject b = Button(new GameObject(answer + "Btn"));
            b.transform.SetParent(mine.applicant.transform, false);
            b.AddComponent<UIButton>().onClick.Add(new EventDelegate(mine.applicant, answer));
        }
        // A member row is touched to select it; an applicant row has no highlight, so it can't be selected.
        Button(mine.member.gameObject);
        mine.applicant.selected.gameObject.SetActive(false);
        GuildChat chat = (GuildChat)One(typeof(GuildChat));
        chat.transform.SetParent(mine.transform, false);
        chat.gameObject.SetActive(true);
        chat.textList.gameObject.AddComponent<UILabel>();
        // The chat input gets a collider for touches and sends submit and change to GuildChat.
        chat.myInput.gameObject.AddComponent<BoxCollider>();
        chat.myInput.onSubmit.Add(new EventDelegate(chat, "OnInputSubmit"));
        chat.myInput.onChange.Add(new EventDelegate(chat, "OnInputChange"));

        // Profile (the HUD's picture opens it), its account panel, and the friend panel's invite.
        PXHUD hud = (PXHUD)One(typeof(PXHUD));
        MjProfile profile = (MjProfile)One(typeof(MjProfile));
        // The picture gets a collider so the touch reaches it, then opens the profile.
        hud.profilePic.gameObject.AddComponent<BoxCollider>();
        hud.profilePic.gameObject.AddComponent<OpenPanelButton>().m_Panel = profile.gameObject;
        profile.fbBindButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(profile, "bindFB"));
        profile.gBindButton.AddComponent<UIButton>().onClick.Add(new EventDelegate(profile, "bindG"));
        Closer(profile.gameObject);
        PassPanel pass = (PassPanel)One(typeof(PassPanel));
        Closer(pass.gameObject);
        // The pass button opens the pass panel but is moved inside the profile; the save button
        // has no panel, so SocialOpener only makes it a button and its click calls SaveToGallery.
        SocialOpener("m_PassBtn", pass.gameObject).transform.SetParent(profile.transform, false);
        GameObject save = SocialOpener("m_SaveBtn", null);
        save.transform.SetParent(pass.transform, false);
        save.AddComponent<UIButton>().onClick.Add(new EventDelegate(pass, "SaveToGallery"));

        // Customer service: the input that sends is the controller's input row.
        BugReportController service = (BugReportController)One(typeof(BugReportController));
        BugReportInput input = service.myInput;
        // The input row moves into the controller and is shown; its own text list is destroyed so
        // it writes to the controller's, which gets a UILabel to show the text.
        input.transform.SetParent(service.transform, false);
        input.gameObject.SetActive(true);
        input.gameObject.AddComponent<BoxCollider>();
        Object.DestroyImmediate(input.textList.gameObject);
        input.textList = service.textList;
        service.textList.gameObject.AddComponent<UILabel>();
        input.mInput.onSubmit.Add(new EventDelegate(input, "OnSubmit"));
        SocialOpener("m_BugReportBtn", service.gameObject);
        Closer(service.gameObject);
    }

    static partial void SetupRooms()
    {
        // The room list's rows are copies of a hidden template, each a button; the seats label shows who sits there.
        MjRoomList rooms = (MjRoomList)One(typeof(MjRoomList));
        // Hiding the template keeps it out of the list shown; its seats label is a button of its
        // own wired to ShowPlayers.
        rooms.template.gameObject.SetActive(false);
        Button(rooms.template.gameObject);
        Button(rooms.template.playerCountLabel.gameObject).AddComponent<UIButton>().onClick.Add(new EventDelegate(rooms.template, "ShowPlayers"));
        SocialOpener("m_RoomListBtn", rooms.gameObject);
        Closer(rooms.gameObject);
    }

    /// <summary>A HUD button that opens the panel.</summary>
    static GameObject SocialOpener(string name, GameObject panel)
    {
        // Looks the named child up under UI_Control's object and makes it a button; with a null
        // panel nothing opens, leaving the click to the caller.
        GameObject go = Button(Child(One(typeof(UI_Control)).gameObject, name));
        if (panel != null) { go.AddComponent<OpenPanelButton>().m_Panel = panel; }
        return go;
    }
}
