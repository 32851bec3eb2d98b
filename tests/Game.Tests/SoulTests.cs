using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class SoulTests
    {
        [Fact]
        public void RummagePaysItsPriceOrIsRefusedAndAWonPieceShowsInItsPage()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // A state edit: a piece not owned is rummaged from the highest level reached 49 on (IsRainSoulSheep),
                // far beyond what a test can play to (about level 11 after the tutorial).
                game.EditState(state =>
                {
                    state["achieve"]["NowLevelMission"] = 49;
                    // VIP, as a purchase would set it: two free tries a day.
                    state["achieve"]["vip"] = 30;
                });
                // The mail's 100 gems and the tutorial's 50; VIP tries twice a day free, then 10, 20, 30, 50 and 80 gems.
                string output = game.Play(Tutorial.ClosePopups + GameRun.CollectMail + "click MailPanel/CloseBtn\nwait 1\n"
                    + "click m_BotPetSheepBtn\nclick Btn2\nshow m_Page234\n"
                    + GameRun.Repeat("click m_RainBtn\nshow ConfirmationWindow\nclick m_YesBtn\nwait 1\nshow PXHUD/m_GemValue0\n", 7) + "show m_Page234\n",
                    Tutorial.Day4Evening);
                Assert.Contains("m_Page234/m_SolEmNameTxt: SOL0011\nHeroSoulEquipmentStock/m_Page234/m_SolEmLvTxt: Lv.0\n", output);
                Assert.Equal(6, Regex.Matches(output, "m_MessageTxt: SOL0011\n").Count);
                Assert.Equal(new[] { "10", "20", "30", "50" }, Regex.Matches(output, @"m_CostTxt: (\d+) gem").Select(m => m.Groups[1].Value));
                Assert.Equal(new[] { "150", "150", "140", "120", "90", "40", "40" },
                    Regex.Matches(output, @"m_GemValue0: (\d+)\n").Select(m => m.Groups[1].Value));
                // The seventh try, at 80 gems, finds 40.
                Assert.Single(Regex.Matches(output, "cannotAffordGem"));
                Assert.Contains("m_GemValue0: 40\nNOTICE: cannotAffordGem\nPXHUD/m_GemValue0: 40", output);
                // Each try wins the piece (one in four) or its coins; each win is a level of it on its page.
                int wins = Regex.Matches(output, "NOTICE: getItem \\[0066FF\\]SOL0011").Count;
                Assert.Equal(6 - wins, Regex.Matches(output, "NOTICE: getCoin").Count);
                Assert.Contains("m_Page234/m_SolEmNameTxt: SOL0011\nHeroSoulEquipmentStock/m_Page234/m_SolEmLvTxt: Lv." + wins + "\n", output);
                // Without a win yet, the next days' two free tries go on until one wins.
                for (int day = 5; wins == 0 && day <= 12; day++)
                {
                    output = game.Play(Tutorial.ClosePopups + "click m_BotPetSheepBtn\nclick Btn2\n"
                        + GameRun.Repeat("click m_RainBtn\nclick m_YesBtn\nwait 1\n", 2) + "show m_Page234\n", "2026-12-" + day.ToString("00") + "T20:00:00");
                    wins = Regex.Matches(output, "NOTICE: getItem \\[0066FF\\]SOL0011").Count;
                }
                // A won piece is a level of it, and its damage bonus shows.
                Assert.Contains("HeroSoulEquipmentStock/m_Page234/m_SolEmLvTxt: Lv." + wins + "\n", output);
                Assert.Contains("m_Page234/m_AllDamageTxt: cohtap032: ", output);
            }
        }

        [Fact]
        public void TheTutorialsSoulSheepIsCalledBackOffThePastureAndCalledOut()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // Mission 6 called the week boss's piece SOL2011 (page 3, the first N card) onto the pasture.
                string output = game.Play(Tutorial.ClosePopups + "show SOL201(Clone)\nclick m_BotPetSheepBtn\nclick Btn3\nshow m_Page234\n"
                    + "click m_CallBackBtn\nwait 1\nshow SOL201(Clone)\nclick Btn5\nclick m_CallBtn\nwait 1\nshow SOL201(Clone)\nclick Btn5\nshow m_Page234\n",
                    Tutorial.Day4Evening, failureExpected: true);
                string[] steps = output.Split("NOTICE: ");
                Assert.Contains("m_Page234/m_SolEmNameTxt: SOL2011\nHeroSoulEquipmentStock/m_Page234/m_SolEmLvTxt: Lv.1", steps[0]);
                // Called back: off the pasture, the pasture page is empty; called: back on it and on that page.
                Assert.StartsWith("SOL2011 0/2\n", steps[steps.Length - 3]);
                Assert.StartsWith("EMtxt067", steps[steps.Length - 2]);
                Assert.StartsWith("SOL2011 1/2\n", steps[steps.Length - 1]);
                Assert.Contains("m_Page234/m_SolEmNameTxt: SOL2011", steps[steps.Length - 1]);
                // Of the three looks at the pasture (before, after the call back, after the call) only the middle one misses it.
                Assert.Single(Regex.Matches(output, "no object named SOL201\\(Clone\\)"));
            }
        }

        static string HeroSheep(string save)
        {
            return (string)JsonNode.Parse(save)["characterform"]["HeroSheep"]["bodyD"]["pdname"];
        }

        [Fact]
        public void APartPutOnAndSavedIsOnTheHeroSheepAfterARestartAndARenameShows()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // Two reincarnations bring the hero sheep: one at level 15, one entering the ranking event (Monday
                // morning is in the Monday event). The tutorial's piece SOL2011 unlocks parts SP201.
                string first = game.Play(Tutorial.ClosePopups + Tutorial.Grind(7) + "click m_ChUIMenuBut\nclick m_ReBtn\nwait 1\n"
                    + "click m_Confirm\nwait 8\nclick m_LeaderboardBtn\nwait 1\nclick GotoRank\nwait 1\nclick HeroReincarn/m_Confirm\nwait 8\n"
                    + "show LevelSceneBG\nclick m_DialogSkipBtn\nwait 3\nclick HeroSheep(Clone)\nclick ListItem (9)\nclick m_PDItem\nclick m_SaveBtn\n"
                    + "click RenameButton\ntype InputName Dolly\nclick SaveButton\nclick m_YesBtn\nshow PaperDollPanel\n", "2026-12-07T09:00:00");
                Assert.Contains("m_LevelMassageTxt: [FF0000]cohtap023[-] [AAAAAA]2[-]", first);
                Assert.Contains("PaperDollPanel/m_HeroSheepName: Dolly", first);
                Assert.Equal("201h", HeroSheep((string)game.State()["save"]));
                // After a restart the sheep is on the pasture dressed from the save: the wardrobe copies it and saves it again.
                string second = game.Play("wait 3\nclick HeroSheep(Clone)\nshow PaperDollPanel\nclick m_SaveBtn\n", "2026-12-07T10:00:00");
                Assert.DoesNotContain("error", second);
                Assert.Contains("PaperDollPanel/m_HeroSheepName: Dolly", second);
                Assert.Contains("NOTICE: save", second);
                JsonNode state = game.State();
                Assert.Equal("201h", HeroSheep((string)state["save"]));
                Assert.Equal("Shepherd|Dolly", (string)state["player"]["nick"]);
            }
        }
    }
}
