using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class BossTests
    {
        static string Taps(int n) { return string.Concat(Enumerable.Repeat("tap\n", n)); }

        // Eight kills on level 1, the hero levelled up on the way.
        static readonly string s_Strong = GameRun.PastIntro + "click m_ChUIMenuBut\n" + string.Concat(Enumerable.Repeat(
            Taps(40) + "wait 2\nclick m_HeroItem/m_LvBtn\nclick m_HeroItem/m_LvBtn\n", 8)) + "wait 3\n";

        [Fact]
        public void DailyBossKilledPaysItsTrophy()
        {
            using (GameRun game = new GameRun())
            {
                string output = game.Play(s_Strong + "show PXHUD/m_GemValue0\nclick m_EnterDailyBut\nwait 5\nshow UI_Control\n"
                    + Taps(380) + "wait 10\nshow PXHUD/m_GemValue0\nshow UI_Control");
                Assert.Contains("UI_Control/m_LevelLabel: Daily", output);
                Assert.Contains("UI_Control/m_BakemonoName: SP101(Clone)", output);
                Assert.Contains("NOTICE: earn 5 gem", output);
                Assert.Contains("PXHUD/m_GemValue0: 5", output);
                // Back on level 1, and today's boss is done.
                Assert.EndsWith("m_LevelLabel: 1", output.Split("m_GemValue0: 5")[1].Split('\n').First(l => l.Contains("m_LevelLabel")));
            }
        }
    }
}
