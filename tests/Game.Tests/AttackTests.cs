using Xunit;

namespace Game.Tests
{
    public class AttackTests
    {
        // One kill: more taps than a first-level sheep has hit points; the rest land while the next walks in.
        static readonly string Kill = GameRun.Repeat("tap\n", 40) + "wait 3\n";

        [Fact]
        public void SlideStyleSwipeHitsTheBoss()
        {
            using (GameRun g = new GameRun())
            {
                // The first missions open the hero menu; mission 1's taps killed the first sheep.
                g.Play(Tutorial.Missions1And2, clock: "2026-12-13T18:00:00");
                // The second day's check-in unlocks the first slide style, picked in the hero panel; the tenth kill brings the boss.
                string output = g.Play("wait 3\nclick m_CollectBtn\nwait 8\n" + Kill
                    + "click m_ChUIMenuBut\nclick SlideAttack/m_ItemListBtn\nwait 1\nclick SlideAttack/m_ItemList/m_ItemBtns0\nwait 1\n"
                    + "show SlideAttack\nclick m_ChUIMenuBut\n" + GameRun.Repeat(Kill, 8)
                    + "wait 6\nshow FloatTextPanel\nsound\n"
                    + GameRun.Repeat("swipe SlideAttack1(Clone) SlideAttack1(Clone)/m_Aims\nwait 1\n", 5)
                    + "sound\nshow UI_Control\n", clock: "2026-12-14T18:00:00");
                Assert.Contains("SlideAttack/m_ItemName: Slide1", output);
                Assert.Contains("FloatTextPanel/m_EffectTxt: ", output);
                // The first style hits on the fifth swipe, and the boss falls.
                Assert.Contains("NasBoom", output);
                Assert.Contains("UI_Control/m_LevelLabel: 2", output);
            }
        }

        [Fact]
        public void FlyingSheepPaysOut()
        {
            // Past the tutorial's fourth mission the reward sheep fly every 100 to 129 seconds.
            using (GameRun g = new GameRun(Tutorial.Done.Value))
            {
                System.Text.Json.Nodes.JsonNode before = g.State()["stats"];
                // The skill bar after each try: a boosted skill's buff (15 s or so) may be over by the end.
                string output = g.Play("wait 100\n" + GameRun.Repeat("tap m_FlyReward0/m_Bakemono\nwait 2\nshow UI_Control\n", 18)
                    + "click RewardPanel/m_SeeBtn\nwait 1\nclick RewardPanel/m_CollectBtn\nwait 3\nsound\nshow\n", clock: Tutorial.Day4Evening);
                Assert.Contains("Touchmoney", output);
                // The player's coins and gems as its state keeps them, before the catch and after it (saved on leaving): more coins,
                // more gems (the ad offer), or a boosted skill's timer.
                System.Text.Json.Nodes.JsonNode after = g.State()["stats"];
                bool paid = (double)after["coin"] > (double)before["coin"] || (double)after["gem"] > (double)before["gem"]
                    || System.Text.RegularExpressions.Regex.IsMatch(output, "m_BuffTimeTxt\\d: \\d\\d:\\d\\d");
                Assert.True(paid, output);
            }
        }

        [Fact]
        public void TouchStyleSelectedBombsTheSheepOnComboTaps()
        {
            using (GameRun g = new GameRun())
            {
                // A thousand counted taps unlock the first touch style at the next start (the first missions open the hero menu).
                string before = g.Play(Tutorial.Missions1And2 + GameRun.Repeat("tap\n", 3000) + "sound\n", clock: Tutorial.Day1);
                // The twenty-tap combo, then no tap until the bomb lands: the level-2 hero's taps alone don't fell a level-4 sheep first.
                string output = g.Play("wait 5\nclick m_CollectBtn\nwait 3\nclick m_ChUIMenuBut\nclick TouchAttack/m_ItemListBtn\nwait 1\n"
                    + "click TouchAttack/m_ItemList/m_ItemBtns0\nwait 1\nshow TouchAttack\nclick m_ChUIMenuBut\nsound\n" + GameRun.Repeat("tap\n", 22) + "wait 3\nsound\n",
                    clock: Tutorial.Day1Later);
                Assert.DoesNotContain("NasBoom", before);
                Assert.Contains("TouchAttack/m_ItemName: Touch1", output);
                Assert.Contains("NasBoom", output);
            }
        }
    }
}
