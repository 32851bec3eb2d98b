using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class EquipmentTests
    {
        // After the tutorial, the welcome mail's 100 gems, then WP701 from the gem shop for them (the tutorial's 50 left).
        const string BuyWP701 = Tutorial.ClosePopups + GameRun.CollectMail
            + "click GemShopBtn\nwait 1\nclick Shop/m_Grid/m_Item/Button\nclick m_YesBtn\nwait 1\n";
        const string OpenStock7xx = "click m_EmUIMenuBut\nclick EquipmentField/m_ListBtn\nclick m_StockBtn\nwait 1\n"
            + "click HeroEquipmentStock/m_ListBtn\nwait 1\nclick Em7xxBtn\nwait 1\nclick HeroEquipmentStock/m_Grid/m_EqItem\n";

        [Fact]
        public void BoughtItemIsStoredAndPlacedOnTheMapStaysAfterRestart()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string output = game.Play(BuyWP701 + OpenStock7xx + "show\nclick m_FBShareBtn\nclick EditorBtn\nwait 1\nclick ApplyBtn\nwait 5", Tutorial.Day4Evening);
                Assert.Contains("NOTICE: earn【WP701】", output);
                // WP701's 10% beside the 2% of the tutorial's WP101.
                Assert.Contains("EquipmentField/m_ValueTxt0: cohtap032+12%", output);
                Assert.Contains("HeroEquipmentStock/m_EmInfo/NameTxt: WP701", output);
                Assert.DoesNotContain("DeleteBtn/Label", output);
                output = game.Play("wait 3\n" + OpenStock7xx + "show HeroEquipmentStock", Tutorial.Day4Evening);
                Assert.Contains("HeroEquipmentStock/m_EmInfo/DeleteBtn/Label: Delete", output);
                Assert.DoesNotContain("exception", output);
            }
        }

        // The equipment pieces in the player's items on the server.
        static int Pieces(GameRun game)
        {
            JsonObject items = game.State()["items"].AsObject();
            return items.Where(i => i.Key.StartsWith("WP")).Sum(i => (int)i.Value);
        }

        [Fact]
        public void ABoxFromTheLimitedTimeShopIsChargedAndItsPiecesAreKept()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // The mail's 100 gems and the tutorial's 50; the shop's fourth offer is a box of five pieces for 80 gems.
                const string totals = "click m_EmUIMenuBut\nshow EquipmentField\nclick m_EmUIMenuBut\n";
                int before = Pieces(game);
                string output = game.Play("wait 15\nclick CheckinTab/CloseBtn\nwait 1\nclick collectButton\nwait 1\nclick MailPanel/CloseBtn\nwait 2\n"
                    + totals + "click m_BotTimelimitShopBtn\nwait 1\nclick EquipmentShop/m_Item3\nshow EquipmentShop/m_SpGemTxt\nclick EquipmentShop/m_Btn\nwait 2\n"
                    + "show PXHUD/m_GemValue0\n" + totals, Tutorial.Day4Evening);
                Assert.Contains("EquipmentShop/m_SpGemTxt: 80", output);
                Assert.Contains("NOTICE: earn【MiddleBox】\nPXHUD/m_GemValue0: 70", output);
                // The box's tiles took its pieces (a missing tile fails the command), which are the player's on the server and in
                // the game's totals, also after a restart.
                Assert.Equal(before + 5, Pieces(game));
                string[] shown = Regex.Matches(output, @"EquipmentField/m_ValueTxt\d: .*").Select(m => m.Value).ToArray();
                Assert.NotEqual(shown.Take(6), shown.Skip(6));
                string after = game.Play("wait 15\n" + totals, Tutorial.Day4Evening);
                Assert.Equal(shown.Skip(6), Regex.Matches(after, @"EquipmentField/m_ValueTxt\d: .*").Select(m => m.Value));
            }
        }

        /// <summary>Gives the player's server state that one relic in place of the ones it has.</summary>
        internal static void OnlyRelic(JsonNode server, string relic)
        {
            JsonObject items = server["items"].AsObject();
            foreach (string key in items.Select(item => item.Key).Where(name => name.StartsWith("AF")).ToList()) { items.Remove(key); }
            items[relic] = 1;
        }

        [Fact]
        public void BonusPointSetRaisesLevelAndResetInCooldownAsksForGems()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // The tutorial's 50 gems left go on a day of pets not dying (cash item 3), so none are left for the reset.
                // WP701's row follows the tutorial's WP101 (+2%).
                const string open = "click m_EmUIMenuBut\nclick EquipmentField/m_ListBtn\nclick m_LevelUPBtn2\nwait 1\n";
                // The tutorial's one relic, drawn at random, is one that takes points: it has its own row, and a point of its kind.
                game.EditState(server => OnlyRelic(server, "AF020"));
                string relic = "click m_EmUIMenuBut\nclick EquipmentField/m_ListBtn\nclick m_LevelUPBtn0\nwait 1\n"
                    + "click EquipmentLevelUPItem/m_AddBtn\nclick EquipmentLevelUP/m_SetBtn\nwait 1\nshow EquipmentLevelUP\nclick EquipmentLevelUP/m_CloseBtn\n";
                string output = game.Play(BuyWP701 + relic + "click m_OtUIMenuBut\nclick OtherItemField/m_CashItem3/m_Btn\nclick m_YesBtn\nwait 1\n" + open
                    + "click EquipmentLevelUPItem(Clone)/m_AddBtn\nclick EquipmentLevelUP/m_SetBtn\nwait 1\nshow EquipmentLevelUP\nshow EquipmentField\n"
                    + "click EquipmentLevelUP/m_ResetBtn\nshow ConfirmationWindow\nclick m_YesBtn", Tutorial.Day4Evening);
                Assert.Contains("EquipmentLevelUPItem/m_ItemNameTxt: AF020\nEquipmentLevelUP/m_Parent/EquipmentLevelUPItem/m_LvTxt: Lv.1(+1)", output);
                Assert.Contains("EquipmentLevelUPItem(Clone)/m_LvTxt: Lv.1(+1)", output);
                Assert.Contains("EquipmentField/m_ValueTxt0: cohtap032+22%", output);
                Assert.Contains("ConfirmationWindow/m_CostTxt: 10 gem", output);
                Assert.Contains("NOTICE: cannotAffordGem", output);
                // Past the cooldown the reset is free: the bonus and the hero's tap damage drop at once.
                const string show = "show EquipmentField/m_ValueTxt0\nclick m_ChUIMenuBut\nshow m_HeroItem/m_DpsTxt\nclick m_EmUIMenuBut\nclick EquipmentField/m_ListBtn\n";
                output = game.Play("wait 3\n" + open + show + "click EquipmentLevelUP/m_ResetBtn\nwait 1\n" + show, "2026-12-05T09:00:00");
                Match drop = Regex.Match(output, @"(?s)m_ValueTxt0: cohtap032\+22%\n.*m_DpsTxt: [\d.]+K?\n.*m_ValueTxt0: cohtap032\+12%\n.*m_DpsTxt: [\d.]+K?\n");
                Assert.True(drop.Success && GameRun.Number(drop.Value, "m_DpsTxt", 1) < GameRun.Number(drop.Value, "m_DpsTxt", 0), output);
            }
        }

        [Fact]
        public void CashItemStartsItsTimerAndShopRefusesWithoutGems()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // A third cash item (server item 121) mailed to the player, first in the mailbox: used before gems are.
                game.EditState(server => server["mails"].AsArray().Insert(0, JsonNode.Parse("{\"mid\": 9, \"senderID\": 100000001, \"sender\": \"GM\", "
                    + "\"subject\": \"Gift\", \"date\": \"2017-06-04 09:00:00\", \"reward\": {\"type\": 1, \"item\": \"121\", \"amount\": 1}}")));
                // The welcome mail stays unread: the tutorial's 50 gems are too few for WP701 (100) after the item (20).
                string output = game.Play(Tutorial.ClosePopups + GameRun.CollectMail + "click MailPanel/CloseBtn\nwait 1\nclick m_OtUIMenuBut\nshow OtherItemField/m_CashItem2\n"
                    + "click OtherItemField/m_CashItem2/m_Btn\nwait 2\nshow OtherItemField\nclick OtherItemField/m_CashItem2/m_Btn\nclick m_YesBtn\nwait 2\nshow OtherItemField\n"
                    + "click GemShopBtn\nwait 1\nclick Shop/m_Grid/m_Item/Button", Tutorial.Day4Evening);
                Assert.Matches(@"(?s)m_CashItem2/m_CountTxt: 1\n.*m_GemValue: 50\n.*m_CashItem2/m_CountTxt: 0\n.*m_ProgressTxt0: waitAction00:01:5\d\n.*m_GemValue: 30\n", output);
                Assert.Contains("NOTICE: cannotAffordGem", output);
            }
        }
    }
}
