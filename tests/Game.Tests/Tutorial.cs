using System;
using System.Text.RegularExpressions;

namespace Game.Tests
{
    /// <summary>The new player's eight tutorial missions as played from the start.</summary>
    public static class Tutorial
    {
        /// <summary>The first day, half an hour later, and three days later (the pet's idle coins).</summary>
        public const string Day1 = "2026-12-01T12:00:00", Day1Later = "2026-12-01T12:30:00", Day4 = "2026-12-04T12:00:00";

        /// <summary>A start after the tutorial: the same day, later.</summary>
        public const string Day4Evening = "2026-12-04T20:00:00";

        /// <summary>After the tutorial a start opens the login popups: check-in, limited-time shop, unread mail, soul sheep stock, bulletin.</summary>
        public const string ClosePopups = "wait 15\nclick CheckinTab/CloseBtn\nwait 1\nclick EquipmentShop/CloseBtn\nwait 1\nclick MailPanel/CloseBtn\nwait 2\n"
            + "click m_Step6_SoulEmStockPanelClose\nwait 2\nclick EventPanel/CloseBtn\nwait 3\n";

        /// <summary>Rounds of taps with a max hero level-up after each; every 40 rounds (longer than a boss fight) the boss button retries a lost boss.</summary>
        public static string Grind(int n)
        {
            // Features closed then hero menu: the hero panel is open whatever was open before (the pet menu is hidden until mission 3).
            string hero = "click m_CloseFeaturesBtn\nclick m_ChUIMenuBut\n";
            return hero + "click levelxMaxBtn\n"
                + GameRun.Repeat(hero + GameRun.Repeat(GameRun.Repeat("tap\n", 12) + "click m_HeroItem/m_LvBtn\n", 40) + "wait 2\nclick m_BossBut\nwait 1\n", n)
                + "click m_ChUIMenuBut\n";
        }

        // The mission panel's collect button is named by its path: the reward sheep's offer (mission 4 on) has one too.

        /// <summary>Day 1: mission 1 (tap, hero level-up) done and collected, mission 2 (level info) done.</summary>
        public static readonly string Missions1And2 = GameRun.PastIntro + "click m_MissonPanel/m_CollectBtn\nwait 1\nclick m_FingerFocusObj\n"
            + GameRun.Repeat("tap\n", 30) + "wait 4\nclick m_DialogSkipBtn\nwait 3\n" + GameRun.Repeat("click m_FingerFocusObj\nwait 1\n", 3)
            + "wait 2\nclick m_MissonPanel/m_CollectBtn\nwait 5\nclick m_MissonPanel/m_CollectBtn\nwait 2\nclick m_FingerFocusObj\nwait 3\n";

        // Each later mission is collected, then played on to the level where the next one opens, then guided.

        /// <summary>The next start: mission 2 collected; at level 3 mission 3's guide, up to the press that summons the first pet.</summary>
        public static readonly string Mission3ToSummon = "wait 4\nclick m_MissonPanel/m_CollectBtn\nwait 3\n" + Grind(5) + "click m_MissonPanel/m_CollectBtn\nwait 2\n"
            + "click m_DialogSkipBtn\nwait 3\nclick m_FingerFocusObj\nwait 1\n";

        /// <summary>Mission 3's guide after that press.</summary>
        public const string Mission3AfterSummon = "wait 2\nclick m_DialogSkipBtn\nwait 3\nclick m_FingerFocusObj\nwait 3\n";

        /// <summary>The next start: mission 2 collected; at level 3 mission 3, the first pet summoned.</summary>
        public static readonly string Mission3 = Mission3ToSummon + "click m_FingerFocusObj\n" + Mission3AfterSummon;

        /// <summary>Day 4: the pet's idle coins buy hero levels; mission 3 collected, mission 4 (catch the flying sheep) done.</summary>
        public static readonly string Mission4 = "wait 4\nclick m_OfflineCoinBtn\nwait 2\nclick m_MissonPanel/m_CollectBtn\nwait 3\n" + Grind(4)
            + "click m_MissonPanel/m_CollectBtn\nwait 2\nclick m_DialogSkipBtn\nwait 3\nclick m_FingerFocusObj\nwait 3\n";

        /// <summary>Mission 4 collected; at level 9 mission 5: an item bought in the limited-time shop, looked at in storage, placed.</summary>
        public static readonly string Mission5 = "click m_MissonPanel/m_CollectBtn\nwait 3\n" + Grind(7) + "click m_MissonPanel/m_CollectBtn\nwait 2\nclick m_DialogSkipBtn\nwait 3\n"
            + GameRun.Repeat("click m_FingerFocusObj\nwait 2\n", 9) + "click ApplyBtn\nwait 2\nclick m_FingerFocusObj\nwait 3\n";

        /// <summary>A boss fight from the last grind over (30 s), mission 5 collected; mission 6: daily boss panel, the week boss entered and
        /// beaten, a soul sheep called.</summary>
        public static readonly string Mission6 = "wait 10\nclick m_MissonPanel/m_CollectBtn\nwait 3\nclick m_MissonPanel/m_CollectBtn\nwait 2\nclick m_DialogSkipBtn\nwait 3\n"
            + GameRun.Repeat("click m_FingerFocusObj\nwait 2\n", 3) + "wait 3\n" + GameRun.Repeat("tap\n", 80)
            + "wait 5\nclick m_FingerFocusObj\nwait 3\nclick m_FingerFocusObj\nwait 4\n" + GameRun.Repeat("click m_FingerFocusObj\nwait 2\n", 5) + "wait 3\n";

        /// <summary>At level 10 (four tries at a lost boss) mission 6 collected (its crystal); mission 7: that crystal buys the first relic.</summary>
        public static readonly string Mission7 = Grind(4) + "click m_MissonPanel/m_CollectBtn\nwait 3\nclick m_MissonPanel/m_CollectBtn\nwait 2\n"
            + GameRun.Repeat("click m_FingerFocusObj\nwait 2\n", 2) + "wait 5\nclick m_DialogSkipBtn\nwait 3\nclick m_FingerFocusObj\nwait 3\n";

        /// <summary>Mission 7 collected; mission 8: the settings and tutorial panels opened and closed, then collected.</summary>
        public static readonly string Mission8 = "click m_MissonPanel/m_CollectBtn\nwait 3\nclick m_MissonPanel/m_CollectBtn\nwait 2\n" + GameRun.Repeat("click m_FingerFocusObj\nwait 2\n", 2)
            + "click m_Step8_TutorialPanel/CloseBtn\nclick m_Step8_SettingPanel/CloseBtn\nwait 2\nclick m_DialogSkipBtn\nwait 3\nclick m_MissonPanel/m_CollectBtn\nwait 3\n";

        /// <summary>A data folder whose player has played the whole tutorial, played once for every test that copies it. The commands
        /// can't react to the game's random draws (a lost boss in the way of a guide), so a play that misses a mission is played
        /// again from the start, up to three times.</summary>
        public static readonly Lazy<GameRun> Done = new Lazy<GameRun>(() =>
        {
            for (int attempt = 1; ; attempt++)
            {
                GameRun game = new GameRun();
                const string show = "show TeachTask\nshow PXHUD\n";
                bool last = attempt == 3;
                Output = game.Play(Missions1And2 + show, clock: Day1, failureExpected: !last) + game.Play(Mission3 + show, clock: Day1Later, failureExpected: !last)
                    + game.Play(Mission4 + show + Mission5 + show + "show HeroEquipmentStock\n" + Mission6 + show + Mission7 + show + "show ArtifactField\n"
                        + Mission8 + show, clock: Day4, failureExpected: !last);
                if (last || (Output.Contains("m_MissonMessage: M807End") && !Regex.IsMatch(Output, "(?m)^error: ")))
                {
                    return game;
                }
                game.Dispose();
            }
        });

        /// <summary>What the tutorial's starts printed, the mission panel and the HUD after each mission.</summary>
        public static string Output;
    }
}
