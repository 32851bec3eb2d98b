using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class SocialTests
    {
        // A Monday: the week's first ranking event is on.
        const string Monday = "2026-12-14T10:00:00";
        // Opens the mailbox, collects the welcome mail's 100 gems.
        // Enters the ranking event, which starts with a reincarnation.
        internal const string EnterRank = "click m_LeaderboardBtn\nwait 1\nclick GotoRank\nwait 1\nclick HeroReincarn/m_Confirm\nwait 5\n";

        [Fact]
        public void MailIsReadCollectedAndDeleted()
        {
            // The mailbox opens after the tutorial; its welcome mail is still unread.
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string output = game.Play(Tutorial.ClosePopups + "click NewMail\nwait 1\nshow MailPanel\nclick collectButton\nwait 1\n"
                    + "show MailPanel\nshow PXHUD/m_GemValue0\nclick delButton\nclick m_YesBtn\nwait 1\nshow MailPanel", Tutorial.Day4Evening);
                string[] shows = output.Split("MailPanel/mailbodyLabel");
                Assert.Equal(4, shows.Length);
                Assert.Contains("Welcome, shepherd!", shows[1]);
                Assert.Contains("attachmentLabel: attach:\\ngem x100", shows[1]);
                Assert.Contains("collectLabel: collected", shows[2]);
                // The tutorial's 50 gems and the mail's 100.
                Assert.Contains("PXHUD/m_GemValue0: 150", shows[2]);
                Assert.Contains("subject: News", shows[3]);
                Assert.DoesNotContain("Welcome to", shows[3]);
            }
        }

        [Fact]
        public void VipRewardIsForAPaidPlayerAndCollectedOnce()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // A player past the tutorial (its 50 gems) who has not paid has no VIP: the button shows none, and a click on it pays nothing.
                string output = game.Play(Tutorial.ClosePopups + "click m_DailyBtn\nwait 1\nshow VIPButt\nclick VIPButt/Btn\nwait 1\nshow PXHUD/m_GemValue0", Monday);
                Assert.Contains("VIPButt/Progress: 0 / 30", output);
                Assert.Contains("PXHUD/m_GemValue0: 50", output);
                // 30 days of VIP in the player's state, as a purchase would set them.
                game.EditState(state => state["achieve"]["vip"] = 30);
                output = game.Play("wait 3\nclick m_DailyBtn\nwait 1\nshow VIPButt\nclick VIPButt/Btn\nwait 1\n"
                    + "click VIPButt/Btn\nwait 1\nshow VIPButt\nshow PXHUD/m_GemValue0", Monday);
                Assert.Contains("VIPButt/Progress: 30 / 30", output);
                Assert.Contains("VIPButt/Progress: collected", output);
                Assert.Contains("PXHUD/m_GemValue0: 70", output);
            }
        }

        [Fact]
        public void DailyMarkLightsForADoneMissionNotCollected()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // A thousand taps do the 1000-touch daily: a save's battle report lights its mark (unless the start's check did),
                // opening the panel puts it out, and the battle report of a save after closing it lights it again.
                const string save = "click m_SettingBtn\nclick SaveBtn\nwait 3\nclick m_Step8_SettingPanel/CloseBtn\n";
                string output = game.Play(Tutorial.ClosePopups + GameRun.Repeat("tap\n", 1000) + save + "sound\nclick m_DailyBtn\nwait 1\nclick m_DailyPanel/CloseBtn\nsound\n"
                    + save + "sound\n", clock: Tutorial.Day4Evening);
                MatchCollection sounds = Regex.Matches(output, "sounds: .*");
                Assert.Contains("NewTask", sounds[0].Value);
                Assert.DoesNotContain("NewTask", sounds[1].Value);
                Assert.Contains("NewTask", sounds[2].Value);
            }
        }

        [Fact]
        public void RankEventStartsWithReincarnationAndSaturdaysNeedAGuild()
        {
            // The ranking opens after the tutorial.
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string output = game.Play(Tutorial.ClosePopups + "click m_LeaderboardBtn\nwait 1\nshow m_IsGotoRankPanel\nclick GotoRank\nwait 1\n"
                    + "click HeroReincarn/m_Confirm\nwait 5\nshow LevelSceneBG\nwait 90\nclick m_LeaderboardBtn\nwait 1\nshow m_IsGotoRankPanel", Monday);
                Assert.Contains("GotoRank/m_Txt: [000000FF][005F30FF]rank01txt", output);
                Assert.Contains("m_LevelMassageTxt: [FF0000]cohtap023[-] [AAAAAA]1[-]", output);
                // In the event, 90 s on and at a start in the same window, the button shows the ranking, not the offer.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "GotoRank/m_Txt"));
                const string look = "wait 3\nclick m_LeaderboardBtn\nwait 1\nshow m_IsGotoRankPanel";
                Assert.DoesNotContain("GotoRank/m_Txt", game.Play(look, "2026-12-15T10:00:00"));
                // A start in the next window offers the next event.
                Assert.Contains("GotoRank/m_Txt: [000000FF][005F30FF]rank02txt", game.Play(look, "2026-12-16T10:00:00"));
            }
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                // Refused, the offer is closed without entering.
                string output = game.Play(Tutorial.ClosePopups + "click m_LeaderboardBtn\nwait 1\nshow m_IsGotoRankPanel\nclick GotoRank\nwait 1\n"
                    + "click m_IsGotoRankPanel/CloseBtn\nwait 1\nshow m_IsGotoRankPanel", "2026-12-19T10:00:00");
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "rank03txt"));
                Assert.Contains("NOTICE: Gtxt1", output);
            }
        }

        [Fact]
        public void GuildIsSearchedCreatedAndChattedIn()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string output = game.Play(Tutorial.ClosePopups + GameRun.CollectMail + EnterRank + "click m_GuildBtn\nwait 1\ntype search knights\nwait 1\nshow GuildListPanel\n"
                    + "click createButton\ntype createName Fleece Guard Brotherhood of the Hills\nwait 1\nshow PXHUD/m_GemValue0\n"
                    + "type myInput Hello flock!" + GameRun.Repeat(" baa", 47) + "\nwait 1", Monday);
                Assert.Contains("button/guildName: Woolly Knights", output);
                Assert.DoesNotContain("Fluff Brigade", output);
                // The tutorial's 50 gems and the mail's 100, less the guild's 50.
                Assert.Contains("PXHUD/m_GemValue0: 100", output);
                // Back later: the guild window shows the player's guild and the line from the server.
                output = game.Play("wait 3\nclick m_GuildBtn\nwait 1\nshow GuildPanel", Monday);
                // The 37-character name was cut to 20, the 200-character line to 140.
                Assert.Contains("GuildPanel/guildName: Fleece Guard Brother\n", output);
                Assert.Contains("GuildPanel/guildMaster: Shepherd", output);
                Assert.Contains("GuildPanel/member/role: master", output);
                Assert.Matches(@"(?m)Shepherd: Hello flock!( baa){32}(\\n|$)", output);
            }
        }

        [Fact]
        public void GuildListReloadsWhenTheWindowIsOpenedAgain()
        {
            using (GameRun game = new GameRun())
            {
                string output = game.Play(GameRun.PastIntro + "click m_GuildBtn\nwait 1\ntype search knights\nwait 1\nclick GuildControl/CloseBtn\nwait 1\n"
                    + "show GuildControl\nclick m_GuildBtn\nwait 1\nshow GuildListPanel");
                // Closed, then reopened: the full list is asked for again, the search's filter gone.
                Assert.Equal(1, output.Split("Woolly Knights").Length - 1);
                Assert.Contains("guildName: Fluff Brigade", output);
            }
        }

        // Another player applies to the guild: the stand-in has no other clients, so the test adds the row to the server's state.
        static void Apply(GameRun game, string guildName, string nick)
        {
            game.EditState(state =>
            {
                foreach (JsonNode guild in state["guilds"].AsArray())
                {
                    if ((string)guild["guildName"] == guildName)
                    {
                        guild["members"].AsArray().Add(new JsonObject { ["id"] = 100000204, ["nick"] = nick, ["role"] = 0 });
                    }
                }
            });
        }

        [Fact]
        public void GuildMasterAcceptsThenRemovesAMember()
        {
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                game.Play(Tutorial.ClosePopups + GameRun.CollectMail + EnterRank + "click m_GuildBtn\nwait 1\nclick createButton\ntype createName Fleece Guard\nwait 1", Monday);
                Apply(game, "Fleece Guard", "Tess|Farmer");
                string output = game.Play("wait 3\nclick m_GuildBtn\nwait 1\nclick AcceptBtn\nwait 1\nshow GuildPanel\n"
                    + "click member(Clone)\nwait 1\nclick m_YesBtn\nwait 1\nshow GuildPanel", Monday);
                string[] shows = output.Split("GuildPanel/guildName");
                Assert.Equal(3, shows.Length);
                Assert.Contains("GuildPanel/member(Clone)/role: member", shows[1]);
                Assert.Contains("GuildPanel/memberCount: 2/36", shows[1]);
                // Removed: the member is gone from the list.
                Assert.Contains("GuildPanel/memberCount: 1/36", shows[2]);
                Assert.DoesNotContain("Tess", shows[2]);
            }
        }

        [Fact]
        public void ProfileFriendsAndAccountShowThePlayer()
        {
            // The friend button opens after the tutorial.
            using (GameRun game = new GameRun(Tutorial.Done.Value))
            {
                string output = game.Play(Tutorial.ClosePopups + "click profilePic\nwait 1\nclick m_PassBtn\nwait 1\nshow MjProfile\nshow PassPanel\n"
                    + "click m_FriendBtn\nclick m_InviteButton\nwait 1\nshow MjFriend", Tutorial.Day4Evening);
                Assert.Contains("MjProfile/m_UID: 100123456", output);
                Assert.Contains("PassPanel/pass: wool4821", output);
                Assert.Contains("MjFriend/myFriends: 1", output);
                Assert.DoesNotContain("exception", output);
            }
        }

        [Fact]
        public void QuestionToCustomerServiceShows()
        {
            using (GameRun game = new GameRun())
            {
                // The question is echoed, the reply line under it.
                Assert.Contains("Shepherd: My sheep ran off\\n[FFAA00]bugreportAutoReply[-]",
                    game.Play(GameRun.PastIntro + "click m_BugReportBtn\nwait 1\ntype mInput My sheep ran off\nwait 1\nshow BugReportController"));
                string output = game.Play("wait 3\nclick m_BugReportBtn\nwait 1\nshow BugReportController");
                // Back later, the question is in the list with the service's automatic reply under it.
                Assert.Contains("Shepherd: My sheep ran off\\ncustomerService: Thank you for writing.", output);
            }
        }
    }
}
