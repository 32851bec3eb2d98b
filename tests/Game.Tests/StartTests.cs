/*
 * Each test starts a fresh GameRun, plays past the intro with a command script, and checks the
 * printed lines: the HUD at boot, no cheat notice when the clock crosses midnight, and coins paid
 * for tapping a monster.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void BootShowsHudAndFirstMonster()
        {
            using (GameRun game = new GameRun())
            {
                string output = game.Play(GameRun.PastIntro + "show");
                Assert.Contains("PXHUD/m_CoinValue0: 0", output);
                Assert.Contains("UI_Control/m_LevelLabel: 1", output);
                Assert.Matches(@"UI_Control/m_BakemonoHP: \d+ HP", output);
                Assert.DoesNotContain("exception", output);
            }
        }

        [Fact]
        public void ServerTimeCheckOverMidnightFindsNoCheat()
        {
            using (GameRun game = new GameRun())
            {
                // Started five minutes before midnight: the check 300 s on reads the server's time past midnight, the game's just before.
                string output = game.Play(GameRun.PastIntro + "wait 330\nshow UI_Control/m_LevelLabel", "2026-12-04T23:54:59.99");
                // The 330 s wait outlasts the check at 300 s, so any mismatch it flagged would
                // have printed this notice.
                Assert.DoesNotContain("NOTICE: confirmResumeGame", output);
                Assert.Contains("UI_Control/m_LevelLabel: 1", output);
            }
        }

        [Fact]
        public void TapsKillTheMonsterAndPayCoins()
        {
            using (GameRun game = new GameRun())
            {
                // One tap is shown alone so the floating damage text is caught, then 40 more and a
                // 3 s wait let kills pay out.
                string output = game.Play(GameRun.PastIntro + "tap\nshow UI_Control\nshow FloatTextPanel\n"
                    + GameRun.Repeat("tap\n", 40) + "wait 3\nshow PXHUD\nshow UI_Control");
                Assert.Matches(@"FloatTextPanel/m_TextObj[^:]*: \d", output);
                // One monster of the level's ten is counted as killed.
                Assert.Contains("UI_Control/m_LevelPointLabel: 1 / 10", output);
                Match coins = Regex.Match(output, @"PXHUD/m_CoinValue0: (\d+)");
                // The whole output is the failure message, so a failed run shows everything that
                // was printed.
                Assert.True(coins.Success && int.Parse(coins.Groups[1].Value) > 0, output);
            }
        }
    }
}
