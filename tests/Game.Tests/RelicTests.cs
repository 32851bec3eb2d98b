using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class RelicTests
    {
        [Fact]
        public void BuyWithoutTransCrystalIsRefused()
        {
            using (GameRun game = new GameRun())
            {
                string output = game.Play(GameRun.PastIntro + "click m_AFUIMenuBut\nshow ArtifactField\nclick AFBuyItem\nwait 3\nshow ArtifactShow");
                Assert.Contains("ArtifactField/m_AFValue: 0", output);
                Assert.Contains("NOTICE: cannotAfford", output);
                Assert.DoesNotContain("ArtifactShow/", output);
            }
        }

        [Fact]
        public void CrystalsFromAReincarnationBuyARelicThatIsRevealedListedAndDetailed()
        {
            using (GameRun game = new GameRun())
            {
                // HeroTests' route to level 15, then the reincarnation's crystals buy a relic.
                string output = game.Play(GameRun.PastIntro + "click m_ChUIMenuBut\nclick levelxMaxBtn\n"
                    + GameRun.Repeat(GameRun.Repeat("tap\n", 12) + "click m_HeroItem/m_LvBtn\n", 1100)
                    + "click m_ReBtn\nwait 1\nclick m_Confirm\nwait 8\nclick m_AFUIMenuBut\nshow ArtifactField\n"
                    + "click AFBuyItem\nwait 1\nshow ArtifactShow\nwait 6\nshow ArtifactShow\nclick ArtifactShow/m_BG\nwait 1\n"
                    + "show ArtifactField/m_AFItem0\nshow PXHUD/m_AFValue0\nclick m_AFItem0/m_InfoBtn\nshow AFInfo");
                int crystals = int.Parse(Regex.Match(output, @"ArtifactField/m_AFValue: (\d+)").Groups[1].Value);
                int price = int.Parse(Regex.Match(output, @"AFBuyItem/m_SpendLabel: (\d+)").Groups[1].Value);
                Assert.True(crystals >= price && price > 0, output);
                // The reveal names the relic once it is lit; the list and the detail show it at level 1.
                string name = Regex.Match(output, @"ArtifactShow/m_AFName: \[58C0FFFF\](AF\d{3})\[-\]").Groups[1].Value;
                Assert.NotEqual("", name);
                Assert.DoesNotContain("exception", output);
                Assert.Contains("ArtifactField/m_AFItem0/m_AFName: " + name, output);
                Assert.Contains("ArtifactField/m_AFItem0/m_AFLv: [00FFF4FF]1[-]", output);
                Assert.Contains("PXHUD/m_AFValue0: " + (crystals - price), output);
                Assert.Contains("AFInfo/m_NameTxt: " + name, output);
                Assert.Matches(@"AFInfo/m_LvTxt: Lv 1( / \d+)?\n", output);
            }
        }
    }
}
