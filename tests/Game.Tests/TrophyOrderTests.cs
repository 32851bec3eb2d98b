/*
 * Sets a player stat, then sorts three trophies that count it using Trophy's own ordering, and
 * checks that uncollected trophies nearer their count come first and the collected one comes last.
 */
using System.Collections.Generic;
using ElbeTix;
using Xunit;

namespace Game.Tests
{
    public class TrophyOrderTests
    {
        static Trophy Make(string name, string field, double count, bool collected = false)
        {
            Trophy t = new Trophy();
            t.TrophyName = name;
            t.category = 0;
            t.field = field;
            t.count = count;
            t.collected = collected;
            return t;
        }

        [Fact]
        public void NearestToDoneFirstAndCollectedLast()
        {
            // With 90 kills, "near" (100) is closer to done than "far" (1000).
            GameServer.playerStats["TestKills"].AsInt = 90;
            List<Trophy> list = new List<Trophy> { Make("done", "TestKills", 10, true), Make("far", "TestKills", 1000), Make("near", "TestKills", 100) };
            list.Sort();
            Assert.Equal(new[] { "near", "far", "done" }, list.ConvertAll(t => t.TrophyName).ToArray());
            Assert.True(list[0].achieved == false && list[2].achieved);
        }
    }
}
