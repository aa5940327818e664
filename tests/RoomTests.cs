/*
 * Drives the room scene through scripted key presses and messages, then checks on-screen texts,
 * animation states, object positions and fields on G after each step. Each test seeds fields
 * through Given or NewGameToRoom and opens a scene with Run. Assertions read whatever state the
 * previous Run left, so the cursor index each step expects depends on every key pressed before it
 * in the same test.
 */
using UnityEngine;
using Xunit;

public class RoomTests : Play
{
    [Fact]
    public void RoomShowsTheRunAndMovesTheMainMenuCursor()
    {
        // The log returned here carries the scene load, music and story1 block entries checked
        // below.
        var log = NewGameToRoom(1);
        Assert.Contains("scene myRoom2L2 loaded", log);
        Assert.Contains("music haru", log);
        Assert.Contains("block story1", log);
        Assert.Equal("1year\n<color=#c71585>Spring month\n</color>The 0week", Text("dataText"));
        Assert.Equal("300 days left\n\n\n¥1000", Text("Life"));
        // Each of the four stats is followed by a colored grade tag; at these starting values all
        // four grade [E].
        Assert.Equal("40<color=#800080> [E]</color>\n0<color=#800080> [E]</color>\n18<color=#800080> [E]</color>\n5<color=#800080> [E]</color>", Text("Hp"));
        Assert.Equal("cha2", Animation("chaStand2"));
        Assert.False(Object("chaStand").activeSelf);
        Assert.Equal("room2-1", Animation("BackPic"));

        // The wait lets the cursor finish moving before its local position is read.
        Run("key Up", "wait 0.3");
        // Up from entry 0 wraps to the last entry, 4, at CurX 50; entries sit 60 apart (290, 230,
        // … 50).
        Assert.Equal((4, 50f), (G.selectKekka, G.CurX));
        // The cursor's local x is 426 while CurX is 50, so the drawn position is offset from CurX.
        Assert.Equal(new Vector3(426, 50, 0).ToString(), Object("Cur").transform.localPosition.ToString());
        Run("key Down");
        // Down from the last entry wraps back to entry 0 at 290.
        Assert.Equal((0, 290f), (G.selectKekka, G.CurX));
        Run("key Down");
        Assert.Equal((1, 230f), (G.selectKekka, G.CurX));
    }

    [Fact]
    public void EachSubMenuWrapsItsCursorAndCancelReturnsToTheMainMenu()
    {
        Given(g => { g.story = 1; g.lesShokai = 1; g.dateShokai = 1; });
        Run("scene myRoom");
        (string open, int last, float bottom, float top)[] menus =
        {
            ("key Submit", 7, -218, 160), ("key Down|key Down|key Submit", 5, -110, 160), ("key Up|key Submit", 4, -56, 160),
            ("key Up|key Submit|key Down|key Submit", 3, -105, 0), ("key Up|key Submit|key Up|key Submit", 1, -70, -35),
        };
        // Each tuple holds the keys that open one sub-menu from main entry 0, that menu's last
        // index, and the CurX of its bottom and top entries.
        foreach (var (open, last, bottom, top) in menus)
        {
            // The key sequence is split on '|' so every key is a separate Run argument.
            Run(open.Split('|'));
            Assert.Equal((0, top), (G.selectKekka, G.CurX));
            // Up from the top must wrap to the last entry and Down must wrap back to 0.
            Run("key Up");
            Assert.Equal((last, bottom), (G.selectKekka, G.CurX));
            Run("key Down");
            Assert.Equal((0, top), (G.selectKekka, G.CurX));
            // Cancel must reset state, index and CurX to main entry 0, or the next tuple's opening
            // keys would land on a different menu.
            Assert.Contains("sound Cancel", Run("key Cancel"));
            Assert.Equal(("main", 0, 290f), (G.gameState, G.selectKekka, G.CurX));
            Assert.Equal("", Text("winText") + Text("winText4"));
        }
    }

    [Fact]
    public void StatsAreClampedAndGraded()
    {
        // Out-of-range values are seeded: stress 130 and hate 101 must drop to 100, love -5 and
        // Gts -1 to 0, MaxHp 1000 to 999, and Pow 2 rises to 5.
        Given(g => { g.story = 1; g.stress = 130; g.love = -5; g.hate = 101; g.MaxHp = 1000; g.Gts = -1; g.Pow = 2; g.Lck = 15; });
        Run("scene myRoom");
        Assert.Equal((100f, 0f, 100f, 999f, 0f, 5f), (G.stress, G.love, G.hate, G.MaxHp, G.Gts, G.Pow));
        Assert.Equal("100/100", Text("Str"));
        Assert.Equal(100, Object("StrSlider").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.Equal("0/ 100\n100/ 100", Text("Love"));
        Assert.Equal("999<color=#ffa500> [S]</color>\n0<color=#800080> [E]</color>\n5<color=#800080> [E]</color>\n15<color=#800080> [D]</color>", Text("Hp"));

        // Fields are changed directly and dataHyozi is resent to redraw the grades without
        // reloading the scene.
        G.MaxHp = 150; G.Gts = 40; G.Pow = 80; G.Lck = 70;
        Run("send dataHyozi");
        Assert.Equal("150<color=#ff69b4> [A]</color>\n40<color=#1e90ff> [B]</color>\n80<color=#ff69b4> [A]</color>\n70<color=#ffa500> [S]</color>", Text("Hp"));
        // These values sit just under grades reached above, e.g. Lck 14 grades E while 15 graded
        // D.
        G.MaxHp = 69; G.Gts = 10; G.Pow = 40; G.Lck = 14;
        Run("send dataHyozi");
        Assert.Equal("69<color=#800080> [D]</color>\n10<color=#800080> [D]</color>\n40<color=#1e90ff> [C]</color>\n14<color=#800080> [E]</color>", Text("Hp"));
    }

    [Fact]
    public void StandPictureAndRoomFollowStress()
    {
        // Stress 49 is one below 50, where the stand picture and room background move to their
        // second variants.
        Given(g => { g.story = 1; g.chaID = 3; g.stress = 49; });
        Run("scene myRoom3");
        Assert.Equal(("cha3", "room3-1", "backWin"), (Animation("chaStand3"), Animation("BackPic"), Animation("Back")));
        G.stress = 50;
        Run("send StandPic 1", "send backHyozi");
        Assert.Equal(("cha3-2", "room3-2", "backWin"), (Animation("chaStand3"), Animation("BackPic"), Animation("Back")));
        // At 75 the room moves to its third picture and Back to backWin2; the stand picture is not
        // resent here.
        G.stress = 75;
        Run("send backHyozi");
        Assert.Equal(("room3-3", "backWin2"), (Animation("BackPic"), Animation("Back")));
        Run("send StandPic -1");
        Assert.Equal("empty3", Animation("chaStand3"));
    }

    [Fact]
    public void DialogueCallsHideTheCanvasFadeAndSlideTheStatus()
    {
        Given(g => g.story = 1);
        Run("scene myRoom", "send canvasOff -1");
        Assert.False(Object("CanvasUI").activeSelf);
        // The 0.5 s wait lets the fade and the status slide finish before positions are read.
        Run("send canvasOff 1", "send fadein 1", "send statusIn 1", "wait 0.5");
        Assert.True(Object("CanvasUI").activeSelf);
        Assert.Equal("bk_black", Sprite("fade"));
        Assert.Equal(new Vector3(-501.5f, -261.5f, 0).ToString(), Object("status").transform.localPosition.ToString());
        Assert.Equal(new Vector3(513, -204, 0).ToString(), Object("status2").transform.localPosition.ToString());
        Run("send fadein 0", "send statusIn 0", "wait 0.5");
        Assert.Equal("empty1", Sprite("fade"));
        Assert.Equal(new Vector3(513, -516, 0).ToString(), Object("status2").transform.localPosition.ToString());
    }
}
