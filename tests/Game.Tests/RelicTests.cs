using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class RelicTests
    {
        /// <summary>After the tutorial: the login popups closed, the welcome mail's gems collected, the hero panel on max level-ups.</summary>
        internal const string Start = Tutorial.ClosePopups + GameRun.CollectMail
            + "click MailPanel/CloseBtn\nwait 1\nclick m_ChUIMenuBut\nclick levelxMaxBtn\n";

        /// <summary>n gold bursts (30 gems each), their coins all landed (the last flies in at most 6.4 s), spent on hero levels.</summary>
        internal static string Bursts(int n)
        {
            return GameRun.Repeat("click m_OtUIMenuBut\nclick OtherItemField/m_CashItem0/m_Btn\nclick m_YesBtn\nwait 7\n", n) + "click m_ChUIMenuBut\nclick m_HeroItem/m_LvBtn\n";
        }

        /// <summary>A boss lost before (the tutorial may end so) is called back while a monster stands untouched; then n rounds
        /// of 10 × (taps, 0.3 s, max hero level-up). The boss button is not pressed in between: during a fight it leaves the
        /// boss. Ends with 31 s untouched, so no boss fight is left running.</summary>
        internal static string Play(int n, int taps)
        {
            return "click m_BossBut\n" + GameRun.Repeat("click m_PetUIMenuBut\nclick m_ChUIMenuBut\n" + GameRun.Repeat(GameRun.Repeat("tap\n", taps) + "wait 0.3\nclick m_HeroItem/m_LvBtn\n", 10), n)
                + "wait 31\nclick m_PetUIMenuBut\nclick m_ChUIMenuBut\n";
        }

        /// <summary>A peel bought in the limited-time shop.</summary>
        internal const string Peel = "click m_BotTimelimitShopBtn\nwait 2\nclick EquipmentShop/m_Item1\nclick EquipmentShop/m_Btn\nwait 5\nclick EquipmentShop/CloseBtn\nwait 1\n";

        /// <summary>n gold bursts, then past level 15: reincarnation (1 crystal, 2 while no pet is dead; twice that with the
        /// peel ticked).</summary>
        internal static string Reincarnate15(int bursts, bool peel)
        {
            return Bursts(bursts) + Play(55, 1) + "show m_LevelLabel\nshow PXHUD/m_AFValue0\nclick m_ReBtn\nwait 1\n" + (peel ? "click m_IsToggle\n" : "")
                + "show HeroReincarn\nclick m_Confirm\nwait 8\n";
        }

        [Fact]
        public void BuyWithoutTransCrystalIsRefused()
        {
            // Relics open at mission 7, whose crystal bought the first: after the tutorial none is left for the second.
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // The rows of relics not owned are hidden: a press on one does nothing.
                string output = game.Play(Tutorial.ClosePopups + "click m_AFUIMenuBut\nshow ArtifactField\nclick m_AFItem1/m_InfoBtn\nclick m_AFItem5/m_Btn\n"
                    + "click AFBuyItem\nwait 3\nshow ArtifactShow", clock: Tutorial.Day4Evening);
                Assert.DoesNotContain("exception", output);
                Assert.Contains("ArtifactField/m_AFValue: 0", output);
                Assert.Contains("NOTICE: cannotAfford", output);
                Assert.DoesNotContain("ArtifactShow/", output);
            }
        }

        [Fact]
        public void CrystalsFromAReincarnationBuyARelicThatIsRevealedListedAndDetailed()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // The tutorial's relic is in slot 0; the second relic costs 2 crystals and takes slot 1. A peel makes the
                // reincarnation pay at least 2, even when a boss has killed a pet.
                string output = game.Play(Start + Peel + Reincarnate15(2, true) + "click m_AFUIMenuBut\nshow ArtifactField\n"
                    + "click AFBuyItem\nwait 1\nshow ArtifactShow\nwait 6\nshow ArtifactShow\nclick ArtifactShow/m_BG\nwait 1\n"
                    + "show ArtifactField/m_AFItem1\nshow PXHUD/m_AFValue0\nclick m_AFItem1/m_InfoBtn\nshow AFInfo", clock: Tutorial.Day4Evening);
                double crystals = GameRun.Number(output, "ArtifactField/m_AFValue");
                double price = GameRun.Number(output, "AFBuyItem/m_SpendLabel");
                Assert.Equal(2, price);
                Assert.Contains("HeroReincarn/m_PeelingCount: cohtap028( 1 )", output);
                Assert.True(crystals >= price, output);
                // The reveal names the relic once it is lit; the list and the detail show it at level 1.
                string name = Regex.Match(output, @"ArtifactShow/m_AFName: \[58C0FFFF\](AF\d{3})\[-\]").Groups[1].Value;
                Assert.NotEqual("", name);
                Assert.DoesNotContain("exception", output);
                Assert.Contains("ArtifactField/m_AFItem1/m_AFName: " + name, output);
                Assert.Contains("ArtifactField/m_AFItem1/m_AFLv: [00FFF4FF]1[-]", output);
                Assert.Contains("PXHUD/m_AFValue0: " + (crystals - price), output);
                Assert.Contains("AFInfo/m_NameTxt: " + name, output);
                Assert.Matches(@"AFInfo/m_LvTxt: Lv 1( / \d+)?\n", output);
            }
        }

        [Fact]
        public void LevelUpCostsTheShownPriceAndRaisesTheBonus()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // A daily boss killed on three days (the first after a gold burst): the third kill's trophy pays 2 crystals.
                string daily = "click m_DailyBossBtn\nclick m_EnterDailyBut\nwait 5\n" + GameRun.Repeat("tap\n", 400)
                    + "wait 5\nclick m_DialogSkipBtn\nwait 3\nclick m_DialogSkipBtn\nwait 8\n";
                game.Play(Start + Bursts(1) + daily, "2026-12-05T04:00:00");
                game.Play(Tutorial.ClosePopups + daily, "2026-12-06T04:00:00");
                // With the pets safe from bosses for a day (cash item 3) and a peel, a reincarnation past 15 pays 4 more.
                string output = game.Play(Tutorial.ClosePopups + daily + "click m_ChUIMenuBut\nclick levelxMaxBtn\n"
                    + "click m_OtUIMenuBut\nclick OtherItemField/m_CashItem3/m_Btn\nclick m_YesBtn\nwait 2\n" + Peel + Reincarnate15(1, true)
                    + "click m_AFUIMenuBut\nshow ArtifactField/m_AFItem0\nshow PXHUD\nclick m_AFItem0/m_Btn\nwait 2\nshow ArtifactField/m_AFItem0\nshow PXHUD", "2026-12-07T04:00:00");
                Assert.Contains("NOTICE: earn 2 TransCrystal", output);
                string[] halves = output.Split("ArtifactField/m_AFItem0/m_AFName");
                double price = GameRun.Number(halves[1], "m_SpendLabel");
                Assert.Equal(GameRun.Number(halves[1], "PXHUD/m_AFValue0") - price, GameRun.Number(halves[2], "PXHUD/m_AFValue0"));
                Assert.Contains("m_AFLv: [00FFF4FF]1[-]", halves[1]);
                Assert.Contains("m_AFLv: [00FFF4FF]2[-]", halves[2]);
                // The relics' damage bonus that combat reads grows.
                Assert.True(GameRun.Number(halves[2], "PXHUD/m_AFAllDPS") > GameRun.Number(halves[1], "PXHUD/m_AFAllDPS"), output);
            }
        }
    }
}
