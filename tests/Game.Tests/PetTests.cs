using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class PetTests
    {
        // The second start of the first day: mission 2 collected, played on to level 3, where mission 3's guide opens the pet
        // menu (its gift pays the first pet) and summons the first pet, the coins and the pet's row read around the summon.
        static readonly string Summon = Tutorial.Mission3ToSummon + "show PXHUD/m_CoinValue0\nshow SummonPetField/m_Item0\nclick m_FingerFocusObj\nshow PXHUD/m_CoinValue0\n"
            + Tutorial.Mission3AfterSummon + "click m_MissonPanel/m_CollectBtn\nwait 3\n";

        [Fact]
        public void SummonedPetHitsOnItsOwnAndLevelsUp()
        {
            // A boss still on when a grind round ends is left by its button, and mission 3's guide may not come in time: as
            // Tutorial.Done does, a play without the summon's row is played again from the start, up to three times.
            string output = "";
            for (int attempt = 1; attempt <= 3 && !output.Contains("SummonPetField/m_Item0/m_SpendCoinTxt"); attempt++)
            {
                using (GameRun game = new GameRun())
                {
                    game.Play(Tutorial.Missions1And2, clock: Tutorial.Day1);
                    output = game.Play(Summon
                        + "wait 1\nshow UI_Control/m_BakemonoHP\nwait 3\nshow UI_Control/m_BakemonoHP\nclick m_PetUIMenuBut\nshow SummonPetField/m_Item0\n"
                        + GameRun.Repeat("tap\n", 1500) + "wait 2\nshow PXHUD/m_CoinValue0\nclick SummonPetField/m_Item0/m_Btn\nshow SummonPetField/m_Item0\nshow PXHUD/m_PetAllDps0",
                        clock: Tutorial.Day1Later);
                }
            }
            // A wallet past 1000 shows two decimals of K.
            double price = GameRun.Number(output, "SummonPetField/m_Item0/m_SpendCoinTxt", 0);
            Assert.InRange(GameRun.Number(output, "PXHUD/m_CoinValue0", 0) - GameRun.Number(output, "PXHUD/m_CoinValue0", 1) - price, -10, 10);
            Assert.Contains("SummonPetField/m_Item0/m_Btn/m_BtnTitle: summon", output);
            // No tap between the two readings: the pet's hits move the HP.
            Assert.NotEqual(Regex.Matches(output, "m_BakemonoHP: (.*)")[0].Value, Regex.Matches(output, "m_BakemonoHP: (.*)")[1].Value);
            Assert.Equal(1, GameRun.Number(output, "SummonPetField/m_Item0/m_LvTxt", 1));
            Assert.Equal(2, GameRun.Number(output, "SummonPetField/m_Item0/m_LvTxt", 2));
            Assert.True(GameRun.Number(output, "SummonPetField/m_Item0/m_DpsTxt", 2) > GameRun.Number(output, "SummonPetField/m_Item0/m_DpsTxt", 1), output);
            Assert.DoesNotContain("exception", output);
        }

        [Fact]
        public void PetLevelStepsOfTenAndMaxPayTheShownPrice()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // The pet's idle coins since the tutorial's noon start (a gold burst's millions would hide the price in the shown
                // coins); the pet summoned in mission 3 is levelled ×10, then as far as the coins go.
                const string row = "show PXHUD/m_CoinValue0\nshow SummonPetField/m_Item0\n";
                string output = game.Play("wait 3\nclick m_OfflineCoinBtn\nwait 3\n" + Tutorial.ClosePopups
                    + "click m_PetUIMenuBut\nclick levelx10Btn\n" + row
                    + "click SummonPetField/m_Item0/m_Btn\n" + row + "click levelxMaxBtn\n" + row + "click SummonPetField/m_Item0/m_Btn\n" + row, clock: Tutorial.Day4Evening);
                for (int i = 0; i < 3; i += 2)
                {
                    Assert.InRange(GameRun.Number(output, "m_CoinValue0", i) - GameRun.Number(output, "m_CoinValue0", i + 1)
                        - GameRun.Number(output, "m_SpendCoinTxt", i), -10, 10);
                }
                Assert.Equal(1, GameRun.Number(output, "SummonPetField/m_Item0/m_LvTxt", 0));
                Assert.Equal(11, GameRun.Number(output, "SummonPetField/m_Item0/m_LvTxt", 1));
                Assert.True(GameRun.Number(output, "SummonPetField/m_Item0/m_LvTxt", 3) > 12, output);
                Assert.Equal("cannotAfford", Regex.Matches(output, @"m_Item0/m_Btn/m_BtnText: (.*)")[3].Groups[1].Value);
            }
        }

        [Fact]
        public void IdleCoinsOfferedAtALaterStart()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // The tutorial's last start, at noon on day 4, had the pet mission 3 summoned.
                string output = game.Play("wait 3\nshow PXHUD/m_CoinValue0\nclick m_OfflineCoinBtn\nwait 3\nshow PXHUD/m_CoinValue0", clock: Tutorial.Day4Evening);
                Assert.Matches(@"NOTICE: cohtap126 [1-9][\d.]*K? coin", output);
                MatchCollection coins = Regex.Matches(output, "PXHUD/m_CoinValue0: (.*)");
                Assert.NotEqual(coins[0].Value, coins[1].Value);
            }
        }

        [Fact]
        public void PetKilledByABossComesBackAfterItsTime()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // Taps beat bosses for a while; the next boss is then fought untouched (taps farm in between, and the next sheep
                // walks in before the boss button shows; a fight they start is left by it), each attack 5% likelier to kill.
                string fights = "click m_BossBut\n" + GameRun.Repeat("tap\n", 3000) + "wait 40\nclick m_PetUIMenuBut\n"
                    + GameRun.Repeat(GameRun.Repeat("tap\n", 30) + "wait 4\nclick m_BossBut\nwait 46\nshow SummonPetField/m_Item0/m_Btn\n", 50)
                    + "show UI_Control/m_LevelLabel\nsound\nshow PetDeath\n";
                string died = game.Play(Tutorial.ClosePopups + "sound\n" + fights, clock: Tutorial.Day4Evening);
                // Bosses of levels ending in 1 or 6 never attack: past such a boss with hero levels.
                for (int i = 0; i < 3 && GameRun.Number(died, "m_LevelLabel") % 5 == 1; i++)
                {
                    died = game.Play(Tutorial.ClosePopups + "click m_ChUIMenuBut\nclick levelxMaxBtn\nclick m_HeroItem/m_LvBtn\nsound\n" + fights, clock: Tutorial.Day4Evening);
                }
                Assert.Contains("PetDeath/m_PetName0: PT001", died);
                Assert.Matches(@"sounds: .*BossShow, .*PetDeath, .*ShowPetDeathUI", died);
                // On the pet's row, the countdown to its reborn time, 15 minutes after the kill.
                Assert.Matches(@"m_Btn/m_BtnTitle: PetDeath\nSummonPetField/m_Item0/m_Btn/m_BtnText: 0:\d+:\d+", died);

                string later = game.Play(Tutorial.ClosePopups + "click m_PetUIMenuBut\nshow SummonPetField/m_Item0\n"
                    + "show UI_Control/m_BakemonoHP\nwait 10\nshow UI_Control/m_BakemonoHP", clock: "2026-12-05T00:00:00");
                Assert.Contains("SummonPetField/m_Item0/m_LvTxt: 1", later);
                Assert.DoesNotContain("m_BtnTitle: PetDeath", later);
                // Back on the pasture, it hits again with no tap.
                MatchCollection hp = Regex.Matches(later, "m_BakemonoHP: (.*)");
                Assert.NotEqual(hp[0].Value, hp[1].Value);
                Assert.DoesNotContain("exception", died + later);
            }
        }

        [Fact]
        public void StrengthenDrawBoughtInTheLimitedTimeShop()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string output = game.Play(Tutorial.ClosePopups + "show PetEary\nclick m_BotTimelimitShopBtn\nwait 2\nclick EquipmentShop/m_Item2\n"
                    + "show EquipmentShop/m_NameAbyTxt\nclick EquipmentShop/m_Btn\nwait 5\nshow PetEary\nshow PXHUD/m_GemValue0", clock: Tutorial.Day4Evening);
                Assert.Contains("EquipmentShop/m_NameAbyTxt: EMtxt011: PetRandomUP", output);
                // The result panel opens on the draw, naming one of the 33 pets and its strengthen count.
                Assert.Single(Regex.Matches(output, "PetEary/m_Panel/m_NameTxt"));
                Assert.Matches(@"PetEary/m_Panel/m_NameTxt: PT0[0-3]\d", output);
                Assert.Matches(@"PetEary/m_Panel/m_CountTxt: \+[1-9]", output);
                Assert.Contains("PXHUD/m_GemValue0: 0", output);
            }
        }
    }
}
