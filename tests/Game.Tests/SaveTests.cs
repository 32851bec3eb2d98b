using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class SaveTests
    {
        // Taps for coins, then two hero levels bought, eight times over.
        static readonly string s_Play = "click m_ChUIMenuBut\n" + GameRun.Repeat(
            GameRun.Repeat("tap\n", 40) + "wait 2\nclick m_HeroItem/m_LvBtn\nclick m_HeroItem/m_LvBtn\n", 8) + "wait 3\n";
        const string Show = "show PXHUD\nshow UI_Control\nshow m_HeroItem\n";

        static string[] Progress(string output)
        {
            return output.Split('\n').Where(l => Regex.IsMatch(l, "m_CoinValue0|m_LevelLabel|m_LevelPointLabel|m_HeroItem/m_LvTxt")).ToArray();
        }

        [Fact]
        public void ProgressIsTheSameAfterARestart()
        {
            using (GameRun game = new GameRun())
            {
                string[] before = Progress(game.Play(GameRun.PastIntro + s_Play + Show));
                string[] after = Progress(game.Play("wait 3\nclick m_ChUIMenuBut\n" + Show));
                Assert.Contains(before, l => Regex.IsMatch(l, @"m_HeroItem/m_LvTxt: [3-9]$"));
                Assert.Equal(before, after);
            }
        }

        [Fact]
        public void ADamagedSaveFallsBackToTheBackup()
        {
            using (GameRun game = new GameRun())
            {
                string[] before = Progress(game.Play(GameRun.PastIntro + s_Play + Show));
                // The second start keeps the save it read as the backup.
                game.Play("wait 3\n");
                string state = Path.Combine(game.DataPath, "GameServer.json");
                JsonNode server = JsonNode.Parse(File.ReadAllText(state));
                server["save"] = "%%damaged";
                File.WriteAllText(state, server.ToJsonString());
                string[] after = Progress(game.Play("wait 3\nclick m_ChUIMenuBut\n" + Show));
                Assert.Equal(before, after);
            }
        }

        // The tutorial's eight missions marked collected in the server's state (a fixture: the offline result
        // needs a save whose battle report came after the auto-clear purchase, which the played tutorial's doesn't give).
        static void FinishTutorial(GameRun game)
        {
            string state = Path.Combine(game.DataPath, "GameServer.json");
            JsonNode server = JsonNode.Parse(File.ReadAllText(state));
            foreach (JsonNode trophy in server["trophies"].AsArray().Where(t => ((string)t["name"]).StartsWith("M8"))) { trophy["collected"] = true; }
            File.WriteAllText(state, server.ToJsonString());
        }

        [Fact]
        public void OfflineResultAfterEightHoursWithAutoClear()
        {
            using (GameRun game = new GameRun())
            {
                string before = game.Play(GameRun.PastIntro + GameRun.CollectMail + s_Play
                    + "show UI_Control\nclick m_OtUIMenuBut\nclick OtherItemField/m_CashItem6/m_Btn\nclick m_YesBtn\nwait 2\n", "2026-12-13T20:00:00");
                FinishTutorial(game);
                string after = game.Play(Tutorial.ClosePopups + "show OfflineAttack\nclick OfflineAttack/m_CollectBtn\nwait 3\nshow UI_Control", "2026-12-14T04:00:00");
                Assert.Contains("UI_Control/m_LevelLabel: 1", before);
                Assert.Matches(@"OfflineAttack/m_ItemTxt0/m_GetCoinTxt: [1-9]", after);
                Assert.Matches(@"UI_Control/m_LevelLabel: [2-9]", after);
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
                Assert.Contains("storyToggle/Label: story on", before);
                Assert.Contains("storyToggle/Label: story on", after);
            }
        }

        // Each tap that hits counts (one that lands while the next sheep walks in does not) and sounds its attack.
        [Fact]
        public void StatisticsShowTheRunsTaps()
        {
            using (GameRun game = new GameRun())
            {
                game.Play(GameRun.PastIntro);
                FinishTutorial(game);
                string output = game.Play("wait 8\nsound\n" + GameRun.Repeat("tap\n", 10) + "sound\nclick m_SettingBtn\nclick StatisticsTab\nwait 1\nshow AllStatistics");
                int hits = Regex.Matches(output.Split("sounds:")[2].Split('\n')[0], "Attack").Count;
                Assert.True(hits > 0, output);
                Assert.Contains("AllStatistics/m_TouchCount: " + hits, output);
                Assert.Contains("AllStatistics/m_NowDPSRatio: 0", output);
            }
        }
    }
}
