using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class SoulTests
    {
        /// <summary>
        /// After a first start, makes the player one who has finished the tutorial and read the mails, reached the
        /// given level, reincarnated so often, and holds these gems and soul pieces (the tutorial's own run is
        /// not part of these jobs).
        /// </summary>
        static void Veteran(GameRun game, int gems, int level, int reincarnations, params string[] pieces)
        {
            game.Play(GameRun.PastIntro);
            string path = Path.Combine(game.DataPath, "GameServer.json");
            JsonNode state = JsonNode.Parse(File.ReadAllText(path));
            state["achieve"]["NoviceTeach"] = 8;
            state["achieve"]["NowLevelMission"] = level;
            foreach (JsonNode trophy in state["trophies"].AsArray().Where(t => ((string)t["name"]).StartsWith("M80"))) { trophy["collected"] = true; }
            foreach (JsonNode mail in state["mails"].AsArray()) { mail["isRead"] = true; }
            state["stats"]["gem"] = gems;
            state["stats"]["PrestigeCount"] = reincarnations;
            foreach (string piece in pieces) { state["items"][piece] = 1; }
            JsonNode save = JsonNode.Parse((string)state["save"]);
            save["gem"] = gems;
            state["save"] = save.ToJsonString();
            File.WriteAllText(path, state.ToJsonString());
        }

        [Fact]
        public void RummagePaysItsRisingPriceAWonPieceShowsAndCanBeCalledOutAndBack()
        {
            using (GameRun game = new GameRun())
            {
                // Two free tries a day for a VIP, then 10, 20, 30, 50 and 80 gems: 30 tries cost 2030.
                Veteran(game, 2030, 49, 0);
                string output = game.Play("wait 3\nclick m_BotPetSheepBtn\nclick Btn2\n"
                    + GameRun.Repeat("click m_RainBtn\nshow ConfirmationWindow/m_CostTxt\nclick m_YesBtn\n", 31)
                    + "show m_Page234\nshow PXHUD/m_GemValue0\nclick m_CallBtn\nshow SOL001(Clone)\nclick Btn5\nshow m_Page234\n"
                    + "click m_CallBackBtn\nwait 1\n# back\nshow SOL001(Clone)\nclick Btn5\n");
                int[] costs = Regex.Matches(output, @"m_CostTxt: (\d+) gem").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
                Assert.Equal(new[] { 10, 20, 30, 50 }, costs.Take(4));
                Assert.Equal(2030, costs.Sum());
                Assert.Contains("PXHUD/m_GemValue0: 0", output);
                // The 31st try finds no gems left.
                Assert.Single(Regex.Matches(output, "cannotAffordGem"));
                Assert.Contains("NOTICE: cannotAffordGem\nHeroSoulEquipmentStock/m_Page234/m_SolEmNameTxt", output);
                // At one chance in four a try, the piece is won; each win is a level of it, shown on its page.
                int wins = Regex.Matches(output, "NOTICE: getItem").Count;
                Assert.True(wins > 0, output);
                Assert.Contains("m_Page234/m_SolEmNameTxt: SOL0011\nHeroSoulEquipmentStock/m_Page234/m_SolEmLvTxt: Lv." + wins, output);
                // Called, it is on the pasture and on the map page; called back, it is gone and the page is empty.
                string[] halves = output.Split("NOTICE: EMtxt057");
                Assert.DoesNotContain("no object named", halves[0]);
                Assert.Contains("NOTICE: EMtxt056", halves[0]);
                Assert.Contains("m_SolEmNameTxt: SOL0011", halves[0].Split("EMtxt056")[1]);
                Assert.Contains("no object named SOL001(Clone)", halves[1]);
                Assert.Contains("NOTICE: EMtxt067", halves[1]);
            }
        }

        static string HeroSheep(string save)
        {
            return (string)JsonNode.Parse(save)["characterform"]["HeroSheep"]["faceD"]["pdname"];
        }

        [Fact]
        public void APartPutOnAndSavedIsOnTheHeroSheepAfterARestartAndARenameShows()
        {
            using (GameRun game = new GameRun())
            {
                // The second reincarnation unlocks the hero sheep at the next login; the piece SOL0011 unlocks parts SP001.
                Veteran(game, 0, 1, 2, "SOL0011");
                string first = game.Play("wait 3\nclick m_Step6_SoulEmStockPanelClose\nwait 1\nclick EventPanel/CloseBtn\nwait 2\nclick m_DialogSkipBtn\nwait 3\n"
                    + "click HeroSheep(Clone)\nclick ListItem (7)\nclick m_PDItem\nclick m_SaveBtn\n"
                    + "click RenameButton\ntype InputName Dolly\nclick SaveButton\nclick m_YesBtn\nshow PaperDollPanel\n");
                Assert.Contains("PaperDollPanel/m_HeroSheepName: Dolly", first);
                string path = Path.Combine(game.DataPath, "GameServer.json");
                Assert.Equal("001h", HeroSheep((string)JsonNode.Parse(File.ReadAllText(path))["save"]));
                // After a restart the sheep is on the pasture dressed from the save: the wardrobe copies it and saves it again.
                string second = game.Play("wait 3\nclick HeroSheep(Clone)\nshow PaperDollPanel\nclick m_SaveBtn\n");
                Assert.DoesNotContain("error", second);
                Assert.Contains("PaperDollPanel/m_HeroSheepName: Dolly", second);
                Assert.Contains("NOTICE: save", second);
                JsonNode state = JsonNode.Parse(File.ReadAllText(path));
                Assert.Equal("001h", HeroSheep((string)state["save"]));
                Assert.Equal("Shepherd|Dolly", (string)state["player"]["nick"]);
            }
        }
    }
}
