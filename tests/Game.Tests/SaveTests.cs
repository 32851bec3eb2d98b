using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class SaveTests
    {
        // Taps for coins, then two hero levels bought, eight times over.
        internal static readonly string s_Play = "click m_ChUIMenuBut\n" + GameRun.Repeat(
            GameRun.Repeat("tap\n", 40) + "wait 2\nclick m_HeroItem/m_LvBtn\nclick m_HeroItem/m_LvBtn\n", 8) + "wait 3\n";
        const string Show = "show PXHUD\nshow UI_Control\nshow m_HeroItem\n";

        static string[] Progress(string output)
        {
            return output.Split('\n').Where(l => Regex.IsMatch(l, "m_CoinValue0|m_LevelLabel|m_LevelPointLabel|m_HeroItem/m_LvTxt")).ToArray();
        }

        [Fact]
        public void ProgressIsTheSameAfterARestart()
        {
            // The hero menu opens with mission 1; mission 2 is collected first, as its panel, shown again while it waits, closes the menu.
            using (GameRun game = new GameRun())
            {
                string[] before = Progress(game.Play(Tutorial.Missions1And2 + "click m_CollectBtn\nwait 3\n" + s_Play + Show, Tutorial.Day1));
                string[] after = Progress(game.Play("wait 3\nclick m_ChUIMenuBut\n" + Show, Tutorial.Day1));
                Assert.Contains(before, l => Regex.IsMatch(l, @"m_HeroItem/m_LvTxt: [3-9]$"));
                Assert.Equal(before, after);
            }
        }

        [Fact]
        public void ADamagedSaveFallsBackToTheBackup()
        {
            using (GameRun game = new GameRun())
            {
                string[] before = Progress(game.Play(Tutorial.Missions1And2 + "click m_CollectBtn\nwait 3\n" + s_Play + Show, Tutorial.Day1));
                // The second start keeps the save it read as the backup.
                game.Play("wait 3\n", Tutorial.Day1);
                game.EditState(server => server["save"] = "%%damaged");
                string[] after = Progress(game.Play("wait 3\nclick m_ChUIMenuBut\n" + Show, Tutorial.Day1));
                Assert.Equal(before, after);
            }
        }

        [Fact]
        public void OfflineResultAfterEightHoursWithAutoClear()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string before = game.Play(RelicTests.Start + RelicTests.Bursts(1) + "show UI_Control\nshow PXHUD/m_CoinValue0\n"
                    + "click m_OtUIMenuBut\nclick OtherItemField/m_CashItem6/m_Btn\nclick m_YesBtn\nwait 2\n", Tutorial.Day4Evening);
                // Values no play reaches, set in the save the game wrote, are kept in the save the next start writes.
                game.EditState(server =>
                {
                    JsonNode save = JsonNode.Parse((string)server["save"]);
                    save["level"] = 5; save["ticketC"] = 7; save["ticketG"] = 3;
                    server["save"] = save.ToJsonString();
                });
                string after = game.Play(Tutorial.ClosePopups + "show OfflineAttack\nclick OfflineAttack/m_CollectBtn\nwait 3\nshow UI_Control\nshow PXHUD/m_CoinValue0", "2026-12-05T04:00:00");
                Assert.Matches(@"OfflineAttack/m_LevelUpCount: \[AA7090\]\[b\][1-9]\d*\[/b\]\[-\]\n", after);
                Assert.Contains("OfflineAttack/m_LevelUpTxt: " + GameRun.Number(before, "m_LevelLabel") + " " + GameRun.Number(after, "m_LevelLabel") + "\n", after);
                Assert.Matches(@"OfflineAttack/m_ItemTxt0/m_GetCoinTxt: [1-9]", after);
                Assert.True(GameRun.Number(after, "m_LevelLabel") > GameRun.Number(before, "m_LevelLabel"), before + after);
                Assert.NotEqual(Regex.Match(before, "m_CoinValue0: .*").Value, Regex.Match(after, "m_CoinValue0: .*").Value);
                JsonNode saved = JsonNode.Parse((string)game.State()["save"]);
                Assert.Equal(new[] { 5, 7, 3 }, new[] { (int)saved["level"], (int)saved["ticketC"], (int)saved["ticketG"] });
            }
        }

        [Fact]
        public void OfflineDamageCountsAnEquipmentBonusUnder100Percent()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                game.Play(RelicTests.Start + "click m_OtUIMenuBut\nclick OtherItemField/m_CashItem6/m_Btn\nclick m_YesBtn\nwait 2\n", Tutorial.Day4Evening);
                // 49 WP101 give 98% damage. The tutorial's relic and hero level, which its random draws decide, are set, and the stage
                // back to 13: its boss has 6 times a monster's HP, the next one's 7 times, and a monster's HP grows by 1.57 a stage.
                game.EditState(server =>
                {
                    EquipmentTests.OnlyRelic(server, "AF006");
                    server["items"]["WP101"] = 49;
                    JsonNode save = JsonNode.Parse((string)server["save"]);
                    save["NowLevel"] = 12;
                    save["characterform"]["lv"] = 55;
                    server["save"] = save.ToJsonString();
                });
                // Twice the damage beats stage 13's boss in the 30 s a boss gives, not stage 14's.
                string output = game.Play(Tutorial.ClosePopups + "show OfflineAttack", "2026-12-05T04:00:00");
                Assert.Contains("OfflineAttack/m_LevelUpTxt: 13 14\n", output);
            }
        }

        const string OpenSettings = "wait 8\nclick m_SettingBtn\n";

        [Fact]
        public void SettingIsTheSameAfterARestart()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string before = game.Play(OpenSettings + "click storyToggle\nshow storyToggle", Tutorial.Day4Evening);
                string after = game.Play(OpenSettings + "show storyToggle", Tutorial.Day4Evening);
                Assert.Contains("storyToggle/Label: story off", before);
                Assert.Contains("storyToggle/Label: story off", after);
            }
        }

        // Each tap that hits counts (one that lands while the next sheep walks in does not) and sounds its attack; the
        // count, past a thousand, shows in thousands with two decimals.
        [Fact]
        public void StatisticsShowTheRunsTaps()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                const string open = "click m_SettingBtn\nclick StatisticsTab\nwait 1\nshow AllStatistics\n";
                string output = game.Play(Tutorial.ClosePopups + open + "click m_Step8_SettingPanel/CloseBtn\nsound\n" + GameRun.Repeat(GameRun.Repeat("tap\n", 10) + "wait 1\n", 15)
                    + "sound\n" + open, Tutorial.Day4Evening);
                int hits = Regex.Matches(output.Split("sounds:")[2].Split('\n')[0], "Attack").Count;
                double counted = GameRun.Number(output, "AllStatistics/m_TouchCount", 1) - GameRun.Number(output, "AllStatistics/m_TouchCount", 0);
                Assert.True(hits > 10 && counted > 0, output);
                Assert.InRange(counted, hits - 10, hits + 10);
                Assert.Contains("AllStatistics/m_NowDPSRatio: 0", output);
            }
        }
    }
}
