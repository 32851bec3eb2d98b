/*
 * Each test plays a script of commands through GameRun and checks the printed output. The first
 * builds a new player's script: past the intro, through mission 1's guided taps and hero level-up,
 * ending on mission 2's name, the damage of 2 and 5 gems. The second runs two copies of the
 * finished tutorial side by side. Both leave a daily boss to time out, and only the copy whose
 * story toggle was not clicked shows the fail scene.
 */
using System.Text;
using Xunit;

namespace Game.Tests
{
    public class StoryTests
    {
        [Fact]
        public void FirstMissionGuidesTapAndLevelUpThenPaysAndOpensTheSecond()
        {
            StringBuilder play = new StringBuilder(GameRun.PastIntro);
            play.Append("show TeachTask\nclick m_CollectBtn\nwait 1\nshow TeachTask\nclick m_FingerFocusObj\n");
            // Inserting at play.Length with a count of 30 appends thirty taps, the same as Repeat
            // would.
            play.Insert(play.Length, "tap\n", 30);
            play.Append("wait 4\nclick m_DialogSkipBtn\nwait 3\nclick m_FingerFocusObj\nwait 1\nshow TeachTask\nclick m_FingerFocusObj\nwait 1\n"
                + "click m_FingerFocusObj\nwait 3\nshow TeachTask\nshow PXHUD/m_CharacterDMG0\nclick m_CollectBtn\nwait 5\nshow TeachTask\nshow PXHUD");
            // No folder is passed, so this player starts from the intro rather than a copied save.
            using (GameRun game = new GameRun())
            {
                string output = game.Play(play.ToString());
                Assert.Contains("TeachTask/m_MissonPanel/m_MissonMessage: M801Msg", output);
                Assert.Contains("TeachTask/m_FocusMessage: M8Step011", output);
                Assert.Contains("TeachTask/m_FocusMessage: M8Step013", output);
                Assert.Contains("PXHUD/m_CharacterDMG0: 2", output);
                Assert.Contains("TeachTask/m_MissonPanel/m_MissonMessage: M801End", output);
                Assert.Contains("TeachTask/m_MissonPanel/m_MissonNameTxt: M802", output);
                Assert.Contains("PXHUD/m_GemValue0: 5", output);
                Assert.DoesNotContain("exception", output);
            }
        }

        [Fact]
        public void BossFailStoryPlaysOnlyWithStoriesOn()
        {
            // A daily boss left alone runs out its time, and its fail scene plays unless the settings' story tick skips it;
            // the scene is short, so it is looked for every second.
            string timeout = "click m_Step8_SettingPanel/CloseBtn\nclick m_DailyBossBtn\nclick m_EnterDailyBut\nwait 30\n"
                + GameRun.Repeat("wait 1\nshow StoryControl\n", 15);
            // Two separate copies are needed because the toggle is a setting, and turning it off
            // in one copy must not affect the other.
            using (GameRun on = new GameRun(Tutorial.Done.Value), off = new GameRun(Tutorial.Done.Value))
            {
                string played = on.Play(Tutorial.ClosePopups + "click m_SettingBtn\nshow storyToggle\n" + timeout, clock: Tutorial.Day4Evening);
                // Clicking storyToggle turns it off; the other run only shows the toggle and
                // leaves it on.
                string skipped = off.Play(Tutorial.ClosePopups + "click m_SettingBtn\nclick storyToggle\nshow storyToggle\n" + timeout, clock: Tutorial.Day4Evening);
                Assert.Contains("storyToggle/Label: story on", played);
                Assert.Contains("StoryControl/m_DialogTxt: Story04", played);
                Assert.Contains("storyToggle/Label: story off", skipped);
                // Checks that no StoryControl line is printed at all, not just that Story04 is
                // missing.
                Assert.DoesNotContain("StoryControl/", skipped);
            }
        }
    }
}
