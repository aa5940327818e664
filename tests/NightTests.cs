/*
 * Plays the night report and the following morning in the room scenes. Night sets story, nextDay
 * and Language before the caller's values and loads a room; the tests then check how much life is
 * lost to stress and MaxHp, the calendar rolling over, unlock notices shown only once, the bad end
 * when life runs out, and which single event the morning picks.
 */
using System;
using Xunit;

public class NightTests : Play
{
    static void Night(Action<GManager> set, string room = "myRoom")
    {
        // set runs last, so a test's values override these defaults.
        Given(g => { g.story = 1; g.nextDay = 1; g.Language = 1; set(g); });
        Run("scene " + room);
    }

    [Fact]
    public void TheNightReportsAndTheMorningBringsTheRoomBack()
    {
        Given(g => { g.story = 1; g.Language = 1; g.stress = 45; g.MaxHp = 90; g.dateY = 1; g.dateW = 4; g.nextDay = 1; });
        var log = Run("scene myRoom");
        Assert.Equal(new[] { "music stopped", "music sleep" }, log.FindAll(l => l.StartsWith("music")));
        // Week 4 rolls over into the next month; life drops from 300 to 292 and gameState stays
        // "stop" while the report is shown.
        Assert.Equal((292, 1f, 1f, 2, "stop"), (G.life, G.dateW, G.dateM, G.nextDay, G.gameState));
        Assert.False(Object("gamenHyozi").activeSelf);
        Assert.StartsWith("<color=#ffc0cb>Training report: TYPE MOMO</color>\n\n1 year　Spring month　The4week\n<color=#ff6347>Life remaining: 292 days</color>\n\nMomo ", Text("dayHoukoku"));
        Assert.Contains("Super running training is now available!", Text("dayHoukoku"));

        // Five seconds later the morning has come, its music plays, and one of the two greeting
        // blocks starts.
        log = Run("wait 5");
        Assert.Equal("music natu", log[0]);
        Assert.Contains(log[1], new[] { "block tyosi8", "block tyosi1" });
        Assert.Equal("", Text("dayHoukoku"));
        Assert.True(Object("gamenHyozi").activeSelf);
        Assert.Contains("Summer month", Text("dataText"));
        Assert.Equal(("cur", "cha1"), (Animation("Cur"), Animation("chaStand")));
        Run("send talkEnd");
        Assert.Equal("main", G.gameState);
    }

    [Fact]
    public void LifeShrinksWithStressAndLessWithMaxHp()
    {
        // Loss shrinks as MaxHp rises: above 150 it is 1, above 120 2, above 100 3, above 80 4,
        // and 5 otherwise; every case also expects 2 more, so MaxHp 151 leaves 297.
        foreach (var (maxHp, loss) in new[] { (151f, 1), (121f, 2), (101f, 3), (81f, 4), (80f, 5) })
        {
            Night(g => { g.MaxHp = maxHp; g.stress = 20; });
            Assert.Equal(300 - loss - 2, G.life);
        }
        for (int seed = 0; seed < 4; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Night(g => { g.Gts = 51; g.stress = 40; g.MaxHp = 151; });
            // With Gts 51 each seed gives one of two results: stress drops to 30 with life 296, or
            // stays at 40 with life 295.
            Assert.Contains((G.stress, G.life), new[] { (30f, 296), (40f, 295) });
        }
    }

    [Fact]
    public void LifeRunningOutEndsTheRunBadly()
    {
        Night(g => { g.life = 3; g.MaxHp = 50; });
        // Life 3 is expected to reach 0 rather than go negative.
        Assert.Equal(0, G.life);
        var log = Run("wait 5");
        Assert.Contains("block badend", log);
        Assert.Equal(1, G.end);
        Assert.False(Object("gamenHyozi").activeSelf);
    }

    [Fact]
    public void TheCalendarTurnsMonthsAndYearsAndUnlocksAreToldOnce()
    {
        Night(g => { g.dateW = 4; g.dateM = 3; g.dateY = 1; g.Gts = 20; });
        // Week 4 of month 3 rolls over to year 2, month 0, and Gts 20 unlocks les2.
        Assert.Equal((1f, 0f, 2f, 1), (G.dateW, G.dateM, G.dateY, G.les2));
        Assert.Contains("Super swimming classes is now available!", Text("dayHoukoku"));
        Assert.Contains("music haru", Run("wait 5"));

        G.nextDay = 1;
        Run("send talkEnd", "wait 0.02");
        Assert.Equal(2f, G.dateW);
        // The next night's report no longer mentions the swimming unlock.
        Assert.DoesNotContain("swimming", Text("dayHoukoku"));
    }

    [Fact]
    public void TheMorningPicksOneEvent()
    {
        // Each of these values sends the morning to the EventL2 scene instead of a room event.
        foreach (var set in new Action<GManager>[] { g => g.stress = 100, g => g.hate = 100, g => g.arute = 99 })
        {
            Night(g => { g.Lan = "L2"; set(g); });
            Assert.Contains("scene EventL2 loaded", Run("wait 5.1"));
        }

        Night(g => { g.rank = 1; });
        Assert.Contains("block story4", Run("wait 5"));
        Assert.Equal((2f, 0), (G.story, G.nextDay));

        Night(g => { g.nyami = 6; });
        Assert.Contains("block story5-2", Run("wait 5"));
        Assert.Equal((10, 30f), (G.nyami, G.stress));

        Night(g => { g.chaID = 2; g.love = 15; g.emy[0, 1] = 1; }, "myRoom2");
        Assert.Contains("block love1-2", Run("wait 5"));
        Assert.Equal(1, G.emy[0, 0]);

        // Life 104 with no stress is expected to play tyosi5 and set mixShokai.
        Night(g => { g.life = 104; g.stress = 0; });
        Assert.Contains("block tyosi5", Run("wait 5"));
        Assert.Equal(1f, G.mixShokai);

        Night(g => { g.stress = 60; });
        Assert.Contains("block tyosi2", Run("wait 5"));
    }
}
