// Wiring the scene made for the daily, week and activity bosses: the boss panel the HUD's boss button
// opens, its three tabs with their enter buttons, and the fights' numbers set in the inspector.
using UnityEngine;

public static partial class Scene
{
    static partial void SetupBosses()
    {
        UI_Control ui = (UI_Control)One(typeof(UI_Control));
        DailyBossTask daily = (DailyBossTask)One(typeof(DailyBossTask));
        WeekBossPanel week = (WeekBossPanel)One(typeof(WeekBossPanel));
        ActivityBossPanel activity = (ActivityBossPanel)One(typeof(ActivityBossPanel));
        GameObject bosses = daily.transform.parent.gameObject;
        ui.m_DailyBossBtn.AddComponent<OpenPanelButton>().m_Panel = bosses;
        Closer(bosses);
        ui.m_EnterDailyBut.transform.SetParent(daily.transform, false);
        ui.m_EnterWeekBut.transform.SetParent(week.transform, false);
        ui.m_EnterActivityBut.transform.SetParent(activity.transform, false);

        // The tabs: the daily boss is open first.
        ButtonRadioSwitchPanel[] tabs = { BossTab(bosses, "m_DailyTab", daily.gameObject), BossTab(bosses, "m_WeekTab", week.gameObject),
            BossTab(bosses, "m_ActivityTab", activity.gameObject) };
        foreach (ButtonRadioSwitchPanel tab in tabs) { tab.m_Group = tabs; }
        daily.gameObject.SetActive(true);

        // Tutorial mission 6 opens the panel and the week tab itself.
        TeachTask teach = (TeachTask)One(typeof(TeachTask));
        Object.DestroyImmediate(teach.m_Step6_DailyBossPanel);
        teach.m_Step6_DailyBossPanel = bosses;
        Object.DestroyImmediate(teach.m_Step6_WeekBossBtn.gameObject);
        teach.m_Step6_WeekBossBtn = tabs[1];

        // A tap deals 100, a challenge costs 5 points and lasts 30 s, the points fill up for 50 gems.
        foreach (WeekBossPanel panel in new[] { week, activity })
        {
            panel.m_DMG = 100;
            panel.m_UseCP = 5;
            panel.m_ChallengeBossTime = 30f;
            panel.m_PayGem = 50;
        }
    }

    static ButtonRadioSwitchPanel BossTab(GameObject bar, string name, GameObject panel)
    {
        ButtonRadioSwitchPanel tab = Button(Child(bar, name)).AddComponent<ButtonRadioSwitchPanel>();
        Object.DestroyImmediate(tab.m_Panel);
        tab.m_Panel = panel;
        return tab;
    }
}
