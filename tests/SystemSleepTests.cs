/*
 * Exercises the room's system menu and the sleep entry: saving is refused, window mode toggles,
 * language and title choices load scenes, and sleeping with life under 100 offers retirement
 * through partner select back into the room. Key counts and order matter because each step starts
 * from the cursor the last one left.
 */
using Xunit;

public class SystemSleepTests : Play
{
    [Fact]
    public void SystemMenuRefusesSavingTogglesTheWindowAndExplainsTheStatus()
    {
        NewGameToRoom(0);
        // Up wraps to the last main entry, which opens the system menu.
        Run("key Up", "key Submit");
        Assert.Equal("Save\nLanguage Select\nWindow Toggle\nStatus Explanation\nTo Title", Text("winText"));
        Assert.Equal(new[] { "sound Booo" }, Run("key Submit"));

        Keys("Down", 2);
        // Each Submit on Window Toggle flips window between 0 and 1 and logs the fullscreen
        // change.
        Assert.Equal(new[] { "fullscreen off" }, Run("key Submit"));
        Assert.Equal(0, G.window);
        Assert.Equal(new[] { "fullscreen on" }, Run("key Submit"));
        Assert.Equal(1, G.window);

        Assert.Contains("block status", Run("key Down", "key Submit"));
        Run("send talkEnd");
        Assert.Equal(("main", ""), (G.gameState, Text("winText")));
    }

    [Fact]
    public void LanguageChoiceReloadsTheRoomInThatLanguage()
    {
        Given(g => { g.story = 1; g.chaID = 3; });
        Run("scene myRoom3", "key Up", "key Submit", "key Down", "key Submit");
        Assert.Equal("Select language\n\n【日本語】\n【English】\n【中文】\n【한국어】", Text("winText4"));
        // Three Down steps reach the fourth language, stored as Language 3 and Lan L4.
        Keys("Down", 3);
        Assert.Contains("block gengo4", Run("key Submit"));
        Assert.Equal((3f, "L4", "myRoom3L4"), (G.Language, G.Lan, G.nextScene));
        Assert.Contains("scene myRoom3L4 loaded", Run("send talkEnd", "wait 0.02"));
        // nextScene is cleared once the reloaded room is up.
        Assert.Equal("", G.nextScene);
        Assert.Equal("남은 300일\n\n\n￥1000", Text("Life"));
    }

    [Fact]
    public void ToTitleAsksFirst()
    {
        Given(g => { g.story = 1; g.Language = 1; });
        Run("scene myRoom", "key Up", "key Submit", "key Up", "key Submit");
        Assert.Equal("Back to the title.\n\n【◯Yes】\n【×No】", Text("winText4"));
        // Down picks No, which returns to main and clears the prompt.
        Run("key Down", "key Submit");
        Assert.Equal(("main", ""), (G.gameState, Text("winText4")));

        // Here Submit is pressed on the prompt's first entry, Yes.
        Run("key Up", "key Submit", "key Up", "key Submit", "key Submit");
        Assert.Contains("scene Title loaded", Run("wait 0.02"));
    }

    [Fact]
    public void SleepTalksOrOffersRetirementWhenLifeIsShort()
    {
        NewGameToRoom(0);
        Keys("Down", 3);
        Assert.Contains("block tokkun11", Run("key Submit"));

        Run("send talkEnd");
        // Life 99 is under 100, so sleeping now opens the haigo block instead of tokkun11.
        G.life = 99;
        Keys("Down", 3);
        Assert.Contains("block haigo", Run("key Submit"));
        var log = Run("send haigoOk", "wait 0.2");
        Assert.Contains("scene ChaSele loaded", log);
        Run("key Right", "key Submit", "send talkEnd");
        Assert.Equal((2, 1), (G.chaID, G.haigoAisatu));
        log = Run("wait 0.5");
        Assert.Contains("scene myRoom2L2 loaded", log);
        Assert.Contains("block haigo2", log);
        // haigoAisatu, set to 1 by the pick, is back to 0 once the room plays haigo2.
        Assert.Equal(0, G.haigoAisatu);
    }

    [Fact]
    public void TheEndOfARunGoesToTitleOrThroughTheEventScene()
    {
        Given(g => { g.story = 1; });
        Run("scene myRoom");
        Assert.Equal(new[] { "music stopped", "scene Title loaded", "music Title" }, Run("send titleEnd", "wait 0.02"));

        // With hosyu 1 the Event scene loads before the title, and hosyu stays 1.
        Given(g => { g.story = 1; g.hosyu = 1; g.Lan = "L2"; });
        Run("scene myRoom", "send titleEnd");
        var log = Run("wait 0.04");
        Assert.Equal(new[] { "scene EventL2 loaded", "scene title loaded" }, log.FindAll(l => l.StartsWith("scene")));
        Assert.Equal(1, G.hosyu);
    }
}
