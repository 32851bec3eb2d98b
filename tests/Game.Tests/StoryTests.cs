using System.Text;
using Xunit;

namespace Game.Tests
{
    public class StoryTests
    {
        [Fact]
        public void IntroAndStoryZeroPlayOutThenBossKillPlaysItsScene()
        {
            StringBuilder play = new StringBuilder("wait 5\nshow NewAccountStory\nwait 30\nshow StoryControl\nwait 60\nshow StoryControl\nshow UI_Control\nclick m_CollectBtn\nclick m_ChUIMenuBut\n");
            // Tap and level the hero up to the boss of level 5 and past it.
            for (int round = 0; round < 440; round++)
            {
                play.Append(new StringBuilder().Insert(0, "tap\n", 8)).Insert(play.Length, "click m_HeroItem/m_LvBtn\n", 4);
                if (round % 4 == 0) { play.Append("show StoryControl/m_DialogTxt\n"); }
            }
            using (GameRun game = new GameRun())
            {
                string output = game.Play(play.ToString());
                string[] shows = output.Split("UI_Control/m_LevelLabel");
                Assert.Contains("NewAccountStory/m_Text: Story0501001", shows[0]);
                Assert.Contains("StoryControl/m_DialogTxt: Story0801", shows[0]);
                // Story 0 is over before the first monster comes in.
                Assert.DoesNotContain("m_DialogTxt: Story0801010", shows[0].Substring(shows[0].LastIndexOf("Story0801")));
                Assert.True(shows[1].Contains("StoryControl/m_DialogTxt: Story02"), output);
            }
        }

        [Fact]
        public void FirstMissionGuidesTapAndLevelUpThenPaysAndOpensTheSecond()
        {
            StringBuilder play = new StringBuilder(GameRun.PastIntro);
            play.Append("show TeachTask\nclick m_CollectBtn\nwait 1\nshow TeachTask\nclick m_FingerFocusObj\n");
            play.Insert(play.Length, "tap\n", 30);
            play.Append("wait 4\nclick m_DialogSkipBtn\nwait 3\nclick m_FingerFocusObj\nwait 1\nshow TeachTask\nclick m_FingerFocusObj\nwait 1\n"
                + "click m_FingerFocusObj\nwait 3\nshow TeachTask\nshow PXHUD/m_CharacterDMG0\nclick m_CollectBtn\nwait 5\nshow TeachTask\nshow PXHUD");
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
    }
}
