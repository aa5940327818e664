/*
 * Plays the Logo and Title scenes through Program commands and checks what they log: the saved
 * window setting choosing the screen mode, cursor moves that wrap over five menu rows and what
 * Submit does on each row, input ignored while dialogue runs, the language choices setting their
 * suffix, and the title callbacks that stop music, start a new game and reload.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTitleTests : Play
{
    [Fact]
    public void BootSetsTheScreenFromTheSavedWindowSetting()
    {
        // Without a saved prefs file, boot is expected to choose 1280x720 windowed and then switch
        // fullscreen on.
        File.Delete("PlayerPrefs.txt");
        var log = Run("scene Logo");
        Assert.Equal(new[] { "scene Logo loaded", "resolution 1280x720 windowed", "fullscreen on", "block logo" }, log);

        PlayerPrefs.SetInt("window", 0);
        // Program.Start restarts the game while the saved window value stays in the file; the file
        // is deleted again so later tests begin without it.
        Program.Start();
        log = Run("scene Logo");
        File.Delete("PlayerPrefs.txt");
        Assert.Contains("fullscreen off", log);
        Assert.Equal(0, G.window);
    }

    [Fact]
    public void TitleMenuMovesTheCursorAndStartsEachEntry()
    {
        var log = Run("scene Title");
        Assert.Contains("music Title", log);
        Assert.Equal("titleLogo", Sprite("titleLogo"));

        Keys("Down", 2);
        Run("wait 0.3");
        Assert.Equal(2, G.selectKekka);
        // Two moves down put the Title object at y = 0.1 - 2 × 1.11 = -2.12, compared to three
        // decimals.
        Assert.Equal(0.1f - 2 * 1.11f, Object("Title").transform.localPosition.y, 3);
        Assert.Equal(new[] { "sound Booo" }, Run("key Submit"));

        Keys("Up", 3);
        // Three Ups from row 2 go 1, 0 and then wrap to row 4, whose cursor x is -4.3.
        Assert.Equal((4, -4.3f), (G.selectKekka, G.CurX));
        Assert.Equal(new[] { "sound Enter", "quit" }, Run("key Submit"));
        Run("key Down");
        // Down from row 4 wraps back to row 0.
        Assert.Equal((0, 0.1f), (G.selectKekka, G.CurX));

        Run("key Up");
        // Up from row 0 goes to row 4 and a second Up to row 3, whose Submit opens the credit
        // dialogue.
        Assert.Equal(new[] { "sound CurMove", "sound Enter", "block credit" }, Run("key Up", "key Submit"));
        Assert.Equal("talk", G.gameState);
    }

    [Fact]
    public void TitleIgnoresInputWhileADialogueRuns()
    {
        Run("scene Title", "key Submit");
        Assert.Equal("talk", G.gameState);
        Assert.Empty(Run("key Down", "key Submit"));
        Assert.Equal(0, G.selectKekka);
    }

    [Fact]
    public void TitleLogoFollowsTheLanguage()
    {
        Given(g => g.Language = 3);
        Run("scene Title");
        Assert.Equal("titleLogoL4", Sprite("titleLogo"));
    }

    [Fact]
    public void NewGameResetsTheRunAndGoesToPartnerSelect()
    {
        Given(g => { g.money = 5; g.rank = 3; g.story = 4; g.life = 20; g.dateM = 2; });
        Run("scene Title", "key Submit");
        // choice2 selects Language 1 with the "L2" suffix.
        Assert.Equal(new[] { "block prologueL2" }, Run("send choice2"));
        Assert.Equal((1f, "L2"), (G.Language, G.Lan));

        Run("send talkEnd");
        // A new game overwrites the values set above, and life is back to 300 once ChaSele has
        // loaded.
        Assert.Equal((1000f, 0f, 0f, 0f, 1f), (G.money, G.rank, G.story, G.dateM, G.dateY));
        Assert.Contains("scene ChaSele loaded", Run("wait 0.04"));
        Assert.Equal(300, G.life);
    }

    [Theory]
    [InlineData("choice1", 0, "", "block prologue")]
    [InlineData("choice3", 2, "L3", "block prologueL3")]
    [InlineData("choice4", 3, "L4", "block prologueL4")]
    public void EachLanguageChoiceSetsItsSuffix(string choice, float language, string lan, string block)
    {
        Run("scene Title", "key Submit");
        Assert.Equal(new[] { block }, Run("send " + choice));
        Assert.Equal((language, lan), (G.Language, G.Lan));
    }

    [Fact]
    public void TitleCallbacksStopMusicRestartAndReload()
    {
        Run("scene Title", "key Submit");
        Assert.Contains("music stopped", Run("send StopBgm")[0]);
        Assert.Equal(new[] { "block start" }, Run("send newGame"));
        var log = Run("send Back", "wait 0.02");
        Assert.Equal(new[] { "scene Title loaded", "music Title" }, log);
        Assert.Equal("", G.gameState);
    }
}
