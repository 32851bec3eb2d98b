using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        [Fact]
        public void EightMissionsAreGuidedReportedAndCollected()
        {
            // Played once per run; its starts' output is kept.
            _ = Tutorial.Done.Value;
            string output = Tutorial.Output;
            // Each mission ends reported (its End text) and its collected reward opens the next.
            for (int i = 3; i <= 7; i++) { Assert.Contains("m_MissonMessage: M80" + i + "End", output); }
            Assert.Matches("m_PetAllDps0: [1-9]", output);
            // Mission 5's limited-time shop item, 6's soul sheep called after the week boss, 7's relic.
            Assert.Contains("NOTICE: earn【WP101】", output);
            Assert.Contains("NOTICE: SOL2011 1/2\n", output);
            Assert.Matches(@"ArtifactField/m_AFItem0/m_AFName: AF\d{3}", output);
            // Mission 8 collected too: 5 gems each for missions 1 to 4, 10 for 5 to 7 and 20 for 8, less the 20-gem shop item.
            Assert.Equal("50", Regex.Matches(output, @"PXHUD/m_GemValue0: (\d+)")[^1].Groups[1].Value);
            Assert.DoesNotContain("exception", output);
        }

        [Fact]
        public void PetMenuAndDailyBossOpenWithTheirMissions()
        {
            const string press = "click m_PetUIMenuBut\nwait 1\nshow SummonPetField/m_Item0\nclick m_DailyBossBtn\nwait 1\nshow DailyBossTask/m_Item0\n";
            using (GameRun game = new GameRun())
            using (GameRun done = new GameRun(Tutorial.Done.Value))
            {
                // On mission 1 both buttons are hidden: pressing them opens nothing.
                string first = game.Play(GameRun.PastIntro + press, clock: Tutorial.Day1);
                Assert.DoesNotContain("SummonPetField/", first);
                Assert.DoesNotContain("DailyBossTask/", first);
                // Missions 3 and 6 opened them.
                string later = done.Play(Tutorial.ClosePopups + press, clock: Tutorial.Day4Evening);
                Assert.Contains("SummonPetField/m_Item0/", later);
                Assert.Contains("DailyBossTask/m_Item0/", later);
            }
        }
    }
}
