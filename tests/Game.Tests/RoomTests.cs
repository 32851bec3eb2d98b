using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class RoomTests
    {
        [Fact]
        public void JoiningARoomTakesASeat()
        {
            using (GameRun game = new GameRun())
            {
                string output = game.Play(GameRun.PastIntro + "click m_RoomListBtn\nwait 1\nshow MjRoomList\nclick template(Clone)\nwait 1\nshow MjRoomList\n"
                    + "click template(Clone)\nwait 1\nclick template(Clone)#2\nwait 1\nshow MjRoomList");
                MatchCollection seats = Regex.Matches(output, @"template\(Clone\)/playerCountLabel: (\w+)");
                // Five seeded rooms fit the list, listed three times; the first, public one, gains a player once (a name
                // takes one seat in a room), then the second.
                Assert.Equal("need3 need2 need1 need3 fullRoom need2 need2 need1 need3 fullRoom need2 need1 need1 need3 fullRoom",
                    string.Join(" ", System.Linq.Enumerable.Select(seats, m => m.Groups[1].Value)));
                Assert.Contains("NOTICE: inRoom", output);
                Assert.Contains("template(Clone)/availLable: public", output);
            }
        }
    }
}
