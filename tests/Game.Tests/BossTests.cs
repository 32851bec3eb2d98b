using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class BossTests
    {
        [Fact]
        public void DailyBossKilledPaysItsTrophy()
        {
            // Eight kills on level 1 with the hero levelled up on the way; the boss falls in about 300 of the
            // taps that its 30 s allow. The kill's story plays, and is skipped.
            string strong = GameRun.PastIntro + "click m_ChUIMenuBut\n"
                + GameRun.Repeat(GameRun.Repeat("tap\n", 40) + "wait 2\nclick m_HeroItem/m_LvBtn\nclick m_HeroItem/m_LvBtn\n", 8) + "wait 3\n";
            using (GameRun game = new GameRun())
            {
                string output = game.Play(strong + "click m_DailyBossBtn\nclick m_EnterDailyBut\nwait 5\nshow UI_Control/m_LevelLabel\n"
                    + GameRun.Repeat(GameRun.Repeat("tap\n", 20) + "show StoryControl/m_DialogTxt\n", 21)
                    + "wait 5\nclick m_DialogSkipBtn\nwait 3\nclick m_DialogSkipBtn\nwait 8\n"
                    + "show PXHUD/m_GemValue0\nclick m_DailyBossBtn\nshow DailyBossTask/m_Item0");
                Assert.Contains("UI_Control/m_LevelLabel: Daily", output);
                Assert.Contains("StoryControl/m_DialogTxt: Story02", output);
                Assert.Contains("NOTICE: earn 5 gem", output);
                Assert.Contains("PXHUD/m_GemValue0: 5", output);
                Assert.Contains("m_Item0/Btn/qtyLabel: collected", output);
            }
        }

        [Fact]
        public void WeekBossFightShowsDamageAndNeedsPoints()
        {
            // A new player's week boss has no timer until tutorial mission 6: 100 taps of 100 kill it.
            // Each fight costs 5 of the 10 points; then entering is refused, as the 50 gems for more can't be paid.
            string fight = "click m_YesBtn\nwait 8\n" + GameRun.Repeat("tap\n", 20) + "show UI_Control/m_BakemonoHP\n"
                + GameRun.Repeat("tap\n", 100) + "wait 8\nshow WeekBossChallengeResults\n";
            string open = "click m_DailyBossBtn\nclick m_WeekTab\nwait 1\nshow WeekBossPanel\nclick m_EnterWeekBut\n";
            using (GameRun game = new GameRun())
            {
                string output = game.Play(GameRun.PastIntro + open + fight + "click m_ContinueBtn\nwait 2\n" + fight
                    + "click m_BackBtn\nwait 8\n" + open + "show ConfirmationWindow\nclick m_YesBtn\nwait 1\nshow UI_Control/m_LevelLabel");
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
                Assert.EndsWith("m_LevelLabel: 1", output.Split('\n').Last(l => l.Contains("m_LevelLabel")).Trim());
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
