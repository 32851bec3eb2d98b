using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class HeroTests
    {
        static int Number(string output, string label)
        {
            return int.Parse(Regex.Matches(output, Regex.Escape(label) + @": (\d+)").Last().Groups[1].Value);
        }

        [Fact]
        public void LevelUpPaysTheShownCoinsAndRaisesDamage()
        {
            using (GameRun game = new GameRun())
            {
                // No coins yet: the greyed button takes no touch.
                string output = game.Play(GameRun.PastIntro + "click m_ChUIMenuBut\nclick m_HeroItem/m_LvBtn\nshow m_HeroItem/m_LvTxt\n"
                    + GameRun.Repeat(GameRun.Repeat("tap\n", 8) + "wait 1\n", 6)
                    + "wait 3\nshow PXHUD/m_CoinValue0\nshow m_HeroItem\nclick m_HeroItem/m_LvBtn\nshow PXHUD/m_CoinValue0\nshow m_HeroItem");
                Assert.Contains("m_HeroItem/m_LvTxt: 1", output.Split("PXHUD")[0]);
                string[] halves = output.Split("m_HeroItem/m_BtnText");
                int coins = Number(halves[0], "m_CoinValue0"), price = Number(halves[0], "m_SpendCoinTxt");
                Assert.True(coins >= price, output);
                Assert.Equal(coins - price, Number(halves[1], "m_CoinValue0"));
                Assert.Equal(2, Number(halves[1], "m_LvTxt"));
                Assert.True(Number(halves[1], "m_DpsTxt") > Number(halves[0], "m_DpsTxt"), output);
            }
        }

        [Fact]
        public void SwitchGivesTheBuffThenCoolsDown()
        {
            using (GameRun game = new GameRun())
            {
                string output = game.Play(GameRun.PastIntro + "click HeroChangeBtn\nsound\nclick C4\nwait 2\nshow HeroChange\nsound\n"
                    + "wait 33\nclick C1\nwait 2\nshow m_LevelLabel\nshow HeroChange\nwait 30\nclick C1\nwait 2\nshow m_LevelLabel\nshow HeroChange");
                string[] parts = output.Split("m_LevelLabel");
                Assert.Matches(@"HeroChange/m_BuffObj/m_BuffTimeTxt: 00:2\d", parts[0]);
                Assert.Contains("Buff4Cast", parts[0]);
                // The buff is over and the 60 s cooldown refuses the tap.
                Assert.DoesNotContain("m_BuffTimeTxt", parts[1]);
                Assert.Matches(@"HeroChange/m_BuffObj/m_BuffTimeTxt: 00:2\d", parts[2]);
            }
        }

        [Fact]
        public void ReincarnationPastLevel15PaysCrystalsAndStartsOver()
        {
            using (GameRun game = new GameRun())
            {
                string output = game.Play(GameRun.PastIntro + "click m_ChUIMenuBut\nclick levelxMaxBtn\n"
                    + GameRun.Repeat(GameRun.Repeat("tap\n", 12) + "click m_HeroItem/m_LvBtn\n", 1100)
                    + "show m_LevelLabel\nshow PXHUD/m_AFValue0\nclick m_ReBtn\nwait 1\nshow HeroReincarn\nclick m_Confirm\nwait 8\n"
                    + "show m_LevelLabel\nshow PXHUD/m_AFValue0\nshow PXHUD/m_CoinValue0\nshow m_HeroItem/m_LvTxt");
                string[] halves = output.Split("HeroReincarn/m_AllAF");
                Assert.True(Number(halves[0], "m_LevelLabel") >= 15, output);
                int crystals = int.Parse(Regex.Match(halves[1], @"^: (\d+)").Groups[1].Value);
                Assert.True(crystals > 0, output);
                Assert.Equal(Number(halves[0], "m_AFValue0") + crystals, Number(halves[1], "m_AFValue0"));
                Assert.Equal(1, Number(halves[1], "m_LevelLabel"));
                Assert.Equal(0, Number(halves[1], "m_CoinValue0"));
                Assert.Equal(1, Number(halves[1], "m_LvTxt"));
            }
        }
    }
}
