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
    }
}
