using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class HeroTests
    {
        [Fact]
        public void LevelUpPaysTheShownCoinsAndRaisesDamage()
        {
            using (GameRun game = new GameRun())
            {
                // Mission 1's guided level-up leaves the hero at level 2, most often with one coin: the greyed button takes no touch.
                // A rare run has the coins for level 3 by then.
                string output = game.Play(Tutorial.Missions1And2 + "click m_CollectBtn\nwait 3\nclick m_ChUIMenuBut\nshow m_HeroItem/m_BtnTitle\nclick m_HeroItem/m_LvBtn\nshow m_HeroItem/m_LvTxt\n"
                    + GameRun.Repeat(GameRun.Repeat("tap\n", 16) + "wait 2\n", 14)
                    + "wait 3\nshow PXHUD/m_CoinValue0\nshow m_HeroItem\nclick m_HeroItem/m_LvBtn\nshow PXHUD/m_CoinValue0\nshow m_HeroItem", clock: Tutorial.Day1);
                string first = output.Split("PXHUD")[0];
                Assert.Contains("m_HeroItem/m_LvTxt: " + (first.Contains("m_BtnTitle: cohtap103\n") ? 2 : 3), first);
                string[] halves = output.Split("m_HeroItem/m_BtnText");
                double coins = GameRun.Number(halves[0], "m_CoinValue0"), price = GameRun.Number(halves[0], "m_SpendCoinTxt");
                Assert.True(coins >= price, output);
                Assert.Equal(coins - price, GameRun.Number(halves[1], "m_CoinValue0"));
                Assert.Equal(GameRun.Number(halves[0], "m_LvTxt") + 1, GameRun.Number(halves[1], "m_LvTxt"));
                Assert.True(GameRun.Number(halves[1], "m_DpsTxt") > GameRun.Number(halves[0], "m_DpsTxt"), output);
            }
        }

        [Fact]
        public void SwitchGivesTheBuffThenCoolsDown()
        {
            using (GameRun game = new GameRun())
            {
                string output = game.Play(GameRun.PastIntro + "click HeroChangeBtn\nsound\npress C4\nwait 1\nshow m_HeroInfo\nrelease C4\nwait 1\nclick C4\nwait 2\nshow HeroChange\nsound\n"
                    + "wait 33\nclick C1\nwait 2\nshow m_LevelLabel\nshow HeroChange\nwait 30\nclick C1\nwait 2\nshow m_LevelLabel\nshow HeroChange");
                string[] parts = output.Split("m_LevelLabel");
                // Held, the hero's info shows; released, it hides and the tap switches.
                Assert.Single(Regex.Matches(output, "m_HeroInfo/m_HeroName: cohtap743"));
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
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string output = game.Play(RelicTests.Start + RelicTests.Reincarnate15(2, false)
                    + "show m_LevelLabel\nshow PXHUD/m_AFValue0\nshow PXHUD/m_CoinValue0\nshow m_HeroItem/m_LvTxt", clock: Tutorial.Day4Evening);
                // The reincarnation panel opens only past level 15.
                string[] halves = output.Split("HeroReincarn/m_AllAF");
                Assert.Equal(2, halves.Length);
                int crystals = int.Parse(Regex.Match(halves[1], @"^: (\d+)").Groups[1].Value);
                Assert.True(crystals > 0, output);
                Assert.Equal(GameRun.Number(halves[0], "m_AFValue0") + crystals, GameRun.Number(halves[1], "m_AFValue0"));
                Assert.Equal(1, GameRun.Number(halves[1], "m_LevelLabel"));
                Assert.Equal(0, GameRun.Number(halves[1], "m_CoinValue0"));
                Assert.Equal(1, GameRun.Number(halves[1], "m_LvTxt"));
            }
        }

        [Fact]
        public void SkillCastBlastsThenCoolsDownAndIgnoresTaps()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // Past the tutorial the hero is past level 50; the tutorial's gems buy a gold burst that pays for the first skill.
                string output = game.Play(Tutorial.ClosePopups + RelicTests.Bursts(1) + "show m_HeroItem/m_LvTxt\nshow m_HeroSkillItem0\nclick m_HeroSkillItem0/m_Btn\n"
                    + "show m_HeroSkillItem0/m_LvTxt\nsound\nclick m_HeroSkill0/m_SkillIconUI\nshow m_HeroSkill0\nwait 2\n"
                    + "sound\nshow m_HeroSkill0\nwait 5\nclick m_HeroSkill0/m_SkillIconUI\nwait 1\nsound\nshow m_HeroSkill0\nsound\n"
                    + "press m_HeroSkill0/m_SkillIconUI\nwait 1\nshow Tooltip\nrelease m_HeroSkill0/m_SkillIconUI\nwait 2\nshow Tooltip",
                    clock: Tutorial.Day4Evening);
                Assert.True(GameRun.Number(output, "m_HeroItem/m_LvTxt") >= 50, output);
                Assert.Contains("m_HeroSkillItem0/m_Btn/m_BtnTitle: cohtap103", output);
                Assert.Contains("m_HeroSkillItem0/m_LvTxt: 1", output);
                string[] parts = output.Split("sounds:");
                // Cast: the one-second flag, then its blast and the 10 min cooldown from the cast.
                Assert.Contains("m_HeroSkill0/m_TimeTxtUI: 00:01", parts[1]);
                Assert.Contains("Skill1", parts[2]);
                Assert.Matches(@"m_HeroSkill0/m_TimeTxtUI: 09:5[6-8]", parts[2]);
                // A tap while cooling down: no cast, the countdown goes on.
                Assert.DoesNotContain("Skill1", parts[3]);
                Assert.Matches(@"m_HeroSkill0/m_TimeTxtUI: 09:5[0-2]", parts[3]);
                // Held, the skill's name and text show in the tooltip; released, it hides.
                Assert.Single(Regex.Matches(parts[4], @"Tooltip/TooltipLabel: 【\[CCCC00\]\w+\[-\]】\\n\S"));
            }
        }
        [Fact]
        public void FriendAndGuildSkillsComeFromTheServerLists()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // Past the tutorial (mail, ranking and guild open only then), on a Monday: the ranking event is on.
                // The seed's one friend: the friend skill at level 1, cast for 30 s, then 3000 s of cooldown.
                string output = game.Play(Tutorial.ClosePopups + "show GuildSkill\nclick FriendSkill/m_Icon\nwait 2\nshow FriendSkill\n"
                    + "click FriendSkill/m_SkillIcon\nshow HeroSkillInOf\nwait 30\nshow FriendSkill/m_TimeTxt\n" + GameRun.CollectMail
                    + SocialTests.EnterRank
                    + "click m_GuildBtn\nwait 1\nclick createButton\ntype createName Fleece Guard\nwait 1", "2026-12-14T10:00:00");
                Assert.Contains("GuildSkill/m_SkillUit: learningskill,Gtxt", output);
                Assert.Contains("FriendSkill/m_SkillLv: 1", output);
                Assert.Matches(@"FriendSkill/m_TimeTxt: 00:2\d", output);
                Assert.Contains("HeroSkillInOf/m_Lv: Lv [00cfff]1[-]", output);
                Assert.Contains("HeroSkillInOf/m_Cd: cohtap022: 3000 sec", output);
                Assert.Matches(@"FriendSkill/m_TimeTxt: 49:[23]\d", output);
                // In a guild of its own, at the next start: the guild skill at level 1.
                output = game.Play(Tutorial.ClosePopups + "click GuildSkill/m_Icon\nwait 2\nshow GuildSkill", "2026-12-14T11:00:00");
                Assert.Contains("GuildSkill/m_SkillUit: cohtap032 x 1.1", output);
                Assert.Matches(@"GuildSkill/m_TimeTxt: 00:2\d", output);
            }
        }
    }
}
