using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class BossTests
    {
        [Fact]
        public void DailyBossKilledPaysItsTrophy()
        {
            // The daily boss opens after the tutorial; a gold burst spent on hero levels fells it in well under the
            // taps that its 30 s allow. The kill's story plays, and is skipped.
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string output = game.Play(RelicTests.Start + RelicTests.Bursts(1) + "click m_DailyBossBtn\nclick m_EnterDailyBut\nwait 5\nshow UI_Control/m_LevelLabel\n"
                    + GameRun.Repeat(GameRun.Repeat("tap\n", 20) + "show StoryControl/m_DialogTxt\n", 21)
                    + "wait 5\nclick m_DialogSkipBtn\nwait 3\nclick m_DialogSkipBtn\nwait 8\n"
                    + "show PXHUD/m_GemValue0\nclick m_DailyBossBtn\nshow DailyBossTask/m_Item0", clock: Tutorial.Day4Evening);
                Assert.Contains("UI_Control/m_LevelLabel: Daily", output);
                Assert.Contains("StoryControl/m_DialogTxt: Story02", output);
                Assert.Contains("NOTICE: earn 5 gem", output);
                // The tutorial's 50 gems and the mail's 100, less the burst's 30, and the trophy's 5.
                Assert.Contains("PXHUD/m_GemValue0: 125", output);
                Assert.Contains("m_Item0/Btn/qtyLabel: collected", output);
            }
        }

        [Fact]
        public void WeekBossFightShowsDamageAndNeedsPoints()
        {
            // After the tutorial (mission 6 spent 5 of the 10 points) the player's 50 gems buy the points back; 100 taps
            // of 100 kill the boss well within its time. Each fight costs 5 of the 10 points; then entering is refused, as
            // no gems are left for more.
            string fight = "click m_YesBtn\nwait 8\n" + GameRun.Repeat("tap\n", 20) + "show UI_Control/m_BakemonoHP\n"
                + GameRun.Repeat("tap\n", 100) + "wait 8\nshow WeekBossChallengeResults\n";
            const string tab = "click m_DailyBossBtn\nclick m_WeekTab\nwait 1\n", enter = "show WeekBossPanel\nclick m_EnterWeekBut\n";
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string output = game.Play(Tutorial.ClosePopups + tab + "click m_BuyCPBtn\nclick m_YesBtn\nwait 2\nshow PXHUD/m_GemValue0\n"
                    + enter + fight + "click m_ContinueBtn\nwait 2\n" + fight
                    + "click m_BackBtn\nwait 8\n" + tab + enter + "show ConfirmationWindow\nclick m_YesBtn\nwait 1\nshow UI_Control/m_LevelLabel",
                    clock: Tutorial.Day4Evening);
                Assert.Contains("PXHUD/m_GemValue0: 0", output);
                Assert.Contains("WeekBossPanel/m_CPTxt: 10 / 10", output);
                Assert.Contains("WeekBossPanel/m_BossHP0: 10K / 10K", output);
                Assert.Contains("UI_Control/m_BakemonoHP: 8K HP", output);
                Assert.Contains("WeekBossChallengeResults/m_TotalDMGTxt: 10K", output);
                Assert.Contains("WeekBossChallengeResults/m_CPValueTxt: 5 / 10", output);
                // Continue: the killed boss is at full HP again, and the fight spends the last points.
                Assert.Equal(2, output.Split("m_BakemonoHP: 8K HP").Length - 1);
                Assert.Contains("WeekBossPanel/m_CPTxt: 0 / 10", output);
                Assert.Contains("ConfirmationWindow/m_MessageTxt: 10\n", output);
                Assert.Contains("NOTICE: cannotAffordGem", output);
                // No fight started: the level's monsters go on.
                Assert.Matches(@"m_LevelLabel: \d+$", output.Split('\n').Last(l => l.Contains("m_LevelLabel")).Trim());
            }
        }

        [Fact]
        public void WeekBossFledAfterTheTutorialLeavesItsHPLower()
        {
            // Past mission 6 a fight has its timer; mission 6 spent 5 of the 10 points. 20 taps of 100, then the
            // time runs out: the results show the damage and the HP left, and the next fight (points bought for
            // the player's 50 gems) starts the boss there.
            string open = "click m_DailyBossBtn\nclick m_WeekTab\nwait 1\n";
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string output = game.Play(Tutorial.ClosePopups + open + "show WeekBossPanel/m_CPTxt\nclick m_EnterWeekBut\nclick m_YesBtn\nwait 8\n"
                    + GameRun.Repeat("tap\n", 20) + "show UI_Control/m_BossTimeTxt\nwait 38\nshow WeekBossChallengeResults\nclick m_BackBtn\nwait 8\n"
                    + open + "click m_BuyCPBtn\nclick m_YesBtn\nwait 2\nshow WeekBossPanel\nclick m_EnterWeekBut\nclick m_YesBtn\nwait 8\nshow UI_Control",
                    clock: Tutorial.Day4Evening);
                Assert.Contains("WeekBossPanel/m_CPTxt: 5 / 10", output);
                Assert.Contains("UI_Control/m_BossTimeTxt: 2", output);
                Assert.Contains("WeekBossChallengeResults/m_TotalDMGTxt: 2K", output);
                Assert.Contains("WeekBossChallengeResults/m_WBLeftHPTxt: 8K / 10K", output);
                Assert.Contains("WeekBossChallengeResults/m_CPValueTxt: 0 / 10", output);
                Assert.Contains("WeekBossPanel/m_CPTxt: 10 / 10", output);
                Assert.Contains("WeekBossPanel/m_BossHP0: 8K / 10K", output);
                Assert.Contains("UI_Control/m_LevelLabel: Week", output.Split("m_BossHP0: 8K")[1]);
                Assert.Contains("UI_Control/m_BakemonoHP: 8K HP", output.Split("m_BossHP0: 8K")[1]);
            }
        }
    }
}
