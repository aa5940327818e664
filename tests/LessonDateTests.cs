/*
 * Runs lessons and dates from the room menu through Program commands. The tests check which rows
 * are refused, the stat and stress gains each character can roll, the luck threshold that rules
 * out the worst roll, one-time events, date prices and what a date does to money, love and stress.
 * Random is seeded before runs whose outcome depends on chance.
 */
using System.Linq;
using Xunit;

public class LessonDateTests : Play
{
    [Fact]
    public void ALessonRefusesLockedRowsThenTrainsAndTheNightFollows()
    {
        NewGameToRoom(0);
        Assert.Equal(new[] { "block story2", "sound Enter" }, Run("key Submit"));
        Run("send lessonGo");
        Assert.Equal("lesson", G.gameState);
        Assert.StartsWith("Running Training", Text("winText"));
        Assert.StartsWith("Super Running Training 【too early】", Text("winText2"));

        // Row 4 opens with higher stats only, so at the start of a game it is refused with Booo.
        Keys("Down", 4);
        Assert.Equal(new[] { "sound Booo" }, Run("key Submit"));
        Keys("Up", 4);
        var log = Run("key Submit");
        Assert.Single(log, line => line.StartsWith("block tokkun1-"));
        // A basic lesson rolls one of three (MaxHp, stress) outcomes.
        Assert.Contains((G.MaxHp, G.stress), new[] { (51f, 5f), (55f, 2f), (53f, 3f) });
        Assert.Equal((1, "talk"), (G.nextDay, G.gameState));
        Assert.Contains("music sleep", Run("send perSet", "send talkEnd", "wait 0.02"));
    }

    [Fact]
    public void AdvancedLessonsOpenAtTheirStatAndHighStressRefusesLessons()
    {
        Given(g => { g.story = 1; g.lesShokai = 1; g.stress = 71; });
        Run("scene myRoom");
        // Stress 71 is refused with tokkun10 while 70 lets the lesson menu open, so the limit is
        // 70.
        Assert.Contains("block tokkun10", Run("key Submit"));
        G.stress = 70;
        Run("send talkEnd", "key Submit");
        Assert.Equal("lesson", G.gameState);

        // Each stat sits one below the value that opens its row; Cancel then Submit reopens the
        // menu for the next row.
        G.MaxHp = 69; G.Gts = 19; G.Pow = 39; G.Lck = 19;
        for (int row = 4; row < 8; row++)
        {
            Keys("Down", row);
            Assert.Equal(new[] { "sound Booo" }, Run("key Submit"));
            Run("key Cancel", "key Submit");
        }
        for (int row = 4; row < 8; row++)
        {
            // The stats are set again every loop because each lesson taken raises them.
            G.MaxHp = 70; G.Gts = 20; G.Pow = 40; G.Lck = 20;
            Keys("Down", row);
            // Rows count from 0 and blocks from 1, so row 4 plays tokkun5-.
            Assert.Contains("block tokkun" + (row + 1) + "-", string.Join(",", Run("key Submit")));
            Run("send lessonGo");
        }
    }

    [Fact]
    public void LessonGainsDependOnTheCharacterAndLuckNarrowsTheRoll()
    {
        // Rows per character give MaxHp gain, stress after the lesson and the block suffix that
        // comes with them.
        var tables = new[]
        {
            new[] { (1f, 5f, "-3"), (5f, 2f, "-2"), (3f, 3f, "-1") },
            new[] { (1f, 5f, "-3"), (3f, 2f, "-2"), (2f, 3f, "-1") },
            new[] { (2f, 7f, "-3"), (7f, 3f, "-2"), (4f, 4f, "-1") },
        };
        for (int seed = 0; seed < 6; seed++)
            for (int chaID = 1; chaID <= 3; chaID++)
            {
                UnityEngine.Random.InitState(seed);
                // Seeds 0 to 2 roll with Lck 0 and seeds 3 to 5 with Lck 41.
                Given(g => { g.story = 1; g.lesShokai = 1; g.chaID = chaID; g.MaxHp = 50; g.Lck = seed < 3 ? 0 : 41; });
                Run("scene myRoom" + (chaID == 1 ? "" : chaID.ToString()));
                var block = Run("key Submit", "key Submit").Single(l => l.StartsWith("block tokkun1-"));
                var result = (G.MaxHp - 50, G.stress, block.Substring("block tokkun1".Length));
                Assert.Contains(result, tables[chaID - 1]);
                // With Lck above 40 the "-3" outcome never comes up.
                if (G.Lck > 40) Assert.NotEqual("-3", result.Item3);
            }
    }

    [Fact]
    public void OneTimeLessonEventsPlayOnce()
    {
        Given(g => { g.story = 1; g.lesShokai = 1; g.arute = 10; g.Lck = 10; });
        Run("scene myRoom", "key Submit");
        Keys("Down", 3);
        Assert.Contains("block EVarute", Run("key Submit"));
        // The arute event raises Lck from 10 to 13, sets stress to 2 and marks momo[8, 1], so the
        // same row then plays a normal tokkun4 lesson.
        Assert.Equal((13f, 2f, 1), (G.Lck, G.stress, G.momo[8, 1]));
        Run("send lessonGo");
        Keys("Down", 3);
        Assert.Contains(Run("key Submit"), l => l.StartsWith("block tokkun4-"));
    }

    [Fact]
    public void ADateIsPaidThenChangesLoveAndStress()
    {
        NewGameToRoom(2);
        Assert.Contains("block story3", Run("key Down", "key Down", "key Submit"));
        Run("send dateGo");
        Assert.Equal("￥0\n￥1000\n￥2400\n￥3200\n￥6000\n￥10000", Text("winText3"));
        Assert.StartsWith("Park\nKaraoke", Text("winText"));

        Keys("Down", 2);
        Assert.Equal(new[] { "sound Booo" }, Run("key Submit"));
        // Row 2 costs 2400, more than the 1000 held, so it is refused and money stays.
        Assert.Equal((1000f, "date"), (G.money, G.gameState));
        Assert.Contains("block date2", Run("key Up", "key Submit"));
        // Row 1 costs 1000, leaving 0.
        Assert.Equal((0f, 4f, -16f, 1), (G.money, G.love, G.stress, G.nextDay));
        Assert.Contains("music sleep", Run("send perSet2", "send talkEnd", "wait 0.02"));
    }

    [Fact]
    public void DatesByCharacterAndTheirEvents()
    {
        // Every character starts at stress 80 and ends with its own love and stress after the row
        // 1 date.
        foreach (var (chaID, love, stress) in new[] { (1, 4f, 40f), (2, 1f, 66f), (3, 4f, 64f) })
        {
            Given(g => { g.story = 1; g.dateShokai = 1; g.chaID = chaID; g.stress = 80; });
            Run("scene myRoom" + (chaID == 1 ? "" : chaID.ToString()), "key Down", "key Down", "key Submit", "key Down");
            Assert.Contains("block date2", Run("key Submit"));
            Assert.Equal((love, stress, 0f), (G.love, G.stress, G.money));
        }

        Given(g => { g.story = 1; g.dateShokai = 1; g.chaID = 2; g.stress = 90; });
        Run("scene myRoom2", "key Down", "key Down", "key Submit");
        // For chaID 2 at stress 90, row 0 is expected to play date1-2.
        Assert.Contains("block date1-2", Run("key Submit"));

        Given(g => { g.story = 1; g.dateShokai = 1; g.momo[4, 0] = 1; });
        Run("scene myRoom", "key Down", "key Down", "key Submit", "key Down");
        var log = Run("key Submit");
        Assert.Equal(new[] { "music stopped", "block love5" }, log.Skip(log.Count - 2));
        // After love5 plays, momo[5, 0] and Album[15] are set.
        Assert.Equal((1, 1), (G.momo[5, 0], G.Album[15]));
    }
}
