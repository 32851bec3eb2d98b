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
    }
}
