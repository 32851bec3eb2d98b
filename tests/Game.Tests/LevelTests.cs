/*
 * Plays past the intro and taps through ten rounds until a boss fight is on, lets the fight run
 * out, then presses the boss button, checking the control panel at each step: the boss timer and
 * Exit button, then level 1 with a Boss button, then the boss again.
 */
using Xunit;

namespace Game.Tests
{
    public class LevelTests
    {
        [Fact]
        public void BossTimeoutLeavesPlayerFarmingWithBossButton()
        {
            string taps = GameRun.PastIntro + GameRun.Repeat(GameRun.Repeat("tap\n", 45) + "wait 3\n", 10);
            using (GameRun game = new GameRun())
            {
                // The 40 s wait outlasts the boss's timer.
                string output = game.Play(taps + "wait 2\nshow UI_Control\nwait 40\nshow UI_Control\nclick m_BossBut\nwait 5\nshow UI_Control");
                string[] shows = output.Split("UI_Control/m_LevelLabel");
                // Three shows of the panel split the output into four parts.
                Assert.Equal(4, shows.Length);
                // The boss with its timer, then farming level 1 with the button, then the boss again.
                Assert.Contains("m_BossButtxt: Exit", shows[0]);
                Assert.Matches(@"m_BossTimeTxt: \d", shows[0]);
                Assert.Contains(": MINI", shows[1]);
                Assert.Contains("m_BossButtxt: Boss", shows[1]);
                // Farming level 1 stays at 9 of 10 points when the wait ends.
                Assert.Contains("UI_Control/m_LevelPointLabel: 9 / 10", shows[2]);
                Assert.Contains(": MINI", shows[3]);
            }
        }
    }
}
