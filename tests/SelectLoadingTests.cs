/*
 * Covers partner select, the loading screen and opponent select by seeding fields with Given,
 * opening a scene with Run and following the scene chain through the log Run returns. The tests
 * pin the numbers passed between scenes: stats on a new pick, enemy numbers and rewards per rank,
 * and the delay before Loading switches scenes.
 */
using Xunit;

public class SelectLoadingTests : Play
{
    [Fact]
    public void PartnerSelectShowsTheChosenOneAndStartsWithBaseStats()
    {
        Given(g => { g.Language = 1; g.nextScene = "ChaSele"; });
        Run("scene ChaSele");
        Assert.Equal("Choose your partner", Text("hint"));
        Assert.StartsWith("TYPE: MOMO", Text("huki"));
        Assert.False(Object("hukidaisi1").activeSelf);

        // Left from the first pick moves to index 2; its text moves into huki2, clearing huki and
        // showing hukidaisi2, so each pick has its own text box.
        Run("key Left");
        Assert.Equal(2, G.selectKekka);
        Assert.StartsWith("TYPE: CORAL", Text("huki2"));
        Assert.Equal("", Text("huki"));
        Assert.True(Object("hukidaisi2").activeSelf);
        // Two Right presses from index 2 wrap round to index 1.
        Run("key Right", "key Right");
        Assert.StartsWith("TYPE: EMI", Text("huki1"));

        Assert.Equal(new[] { "sound voice2", "block emi" }, Run("key Submit"));
        Run("send talkEnd");
        // Index 1 is saved as chaID 2 (index plus one); the new partner starts at 40/0/18/5 with
        // life 300 and next scene myRoom.
        Assert.Equal((2, 40f, 0f, 18f, 5f, 300, "myRoom"), (G.chaID, G.MaxHp, G.Gts, G.Pow, G.Lck, G.life, G.nextScene));
        Assert.Contains("scene Loading loaded", Run("wait 0.04"));
    }

    [Fact]
    public void APickBelowLife100CarriesHalfTheStatsOver()
    {
        // Life 50 is below 100 and the same partner is picked again, so stats carry over: MaxHp 40
        // + 100/2 = 90, Pow 18 + 40/2 = 38, Lck 5 + 20/2 = 15.
        Given(g => { g.nextScene = "ChaSele"; g.life = 50; g.chaID = 2; g.MaxHp = 100; g.Gts = 31; g.Pow = 40; g.Lck = 20; g.love = 31; g.hate = 10; });
        Run("scene ChaSele", "key Right", "key Submit", "send talkEnd");
        Assert.Equal((90f, 20f, 38f, 15f), (G.MaxHp, G.Gts, G.Pow, G.Lck));
        Assert.Equal((10f, 45f, 1, "main", 300), (G.love, G.hate, G.haigoAisatu, G.gameState, G.life));

        // Here the first pick is taken (chaID 1), which starts from MaxHp 50 with nothing carried
        // over.
        Given(g => { g.nextScene = "ChaSele"; g.chaID = 2; g.MaxHp = 100; g.love = 31; });
        Run("scene ChaSele", "key Submit", "send talkEnd");
        Assert.Equal((1, 50f, 0f, 0f), (G.chaID, G.MaxHp, G.Gts, G.love));
    }

    [Fact]
    public void LoadingPlaysAnAnimationThenLoadsTheRoomOfTheCharacterAndLanguage()
    {
        // The loaded scene name is built from nextScene, chaID and Lan: myRoom + 3 + L2.
        Given(g => { g.nextScene = "myRoom"; g.chaID = 3; g.Lan = "L2"; });
        var log = Run("scene Loading");
        Assert.Contains("sound Load", log);
        Assert.Contains(Animation("Loading"), new[] { "load", "load1", "load2" });
        // The load happens after 0.08 s but by 0.12 s.
        Assert.DoesNotContain("scene myRoom3L2 loaded", Run("wait 0.08"));
        Assert.Contains("scene myRoom3L2 loaded", Run("wait 0.04"));
    }

    /// <summary>
    /// With chaID 1 no number is appended; BattleSele goes to EventL3 with chaID 2 and story 2 but
    /// stays BattleSele with story 1.
    /// </summary>
    [Theory]
    [InlineData("myRoom", 1, 1, "myRoomL3")]
    [InlineData("BattleSele", 2, 2, "EventL3")]
    [InlineData("BattleSele", 2, 1, "BattleSele")]
    public void LoadingNamesTheNextScene(string next, int chaID, float story, string loaded)
    {
        Given(g => { g.nextScene = next; g.chaID = chaID; g.story = story; g.Lan = "L3"; });
        Assert.Contains("scene " + loaded + " loaded", Run("scene Loading", "wait 0.2"));
    }

    [Fact]
    public void OpponentSelectOffersTheEnemiesOfTheRankAndGoesToBattle()
    {
        Given(g => { g.nextScene = "BattleSele"; g.rank = 3; g.Lan = "L2"; });
        var log = Run("scene BattleSele");
        Assert.Contains("music select", log);
        Assert.Contains("block story1L2", log);
        Assert.Equal("<color=#87cefa>B</color> Rank", Text("rank"));
        Assert.Equal(new[] { "select3", "select4", "select10" }, new[] { Animation("select1"), Animation("select2"), Animation("select3") });
        // Each reward is the enemy's base value times twice the rank; at rank 3 the factor is 6,
        // so 600G comes from a base of 100.
        Assert.Equal(new[] { "600G", "1080G", "1920G" }, new[] { Text("reward1"), Text("reward2"), Text("reward3") });
        Assert.Equal(1, G.BattleBg);

        // The first Submit logs nothing; only after talkEnd does Right then Submit pick the second
        // offer, enemyNo 4.
        Assert.Empty(Run("key Submit"));
        Run("send talkEnd", "key Right", "key Submit");
        Assert.Equal((4, "Battle"), (G.enemyNo, G.nextScene));
        Assert.Contains("scene Battle loaded", Run("wait 0.2"));
    }

    [Fact]
    public void OpponentSelectRanksAndCancel()
    {
        // Per rank: letter, listEnemy2 rows of the first and second offers, the enemyNo of the
        // third offer, and BattleBg.
        var ranks = new[] { ("E", 0, 1, 5, 2), ("D", 3, 4, 2, 1), ("C", 0, 1, 7, 2), ("B", 3, 4, 10, 1), ("A", 1, 4, 6, 3), ("S", 8, 11, 9, 4) };
        for (int rank = 0; rank < 6; rank++)
        {
            // selectKekka is reset each pass so Left from 0 wraps to the third offer.
            Given(g => { g.nextScene = "BattleSele"; g.rank = rank; g.bat1 = 1; g.selectKekka = 0; });
            Run("scene BattleSele", "key Left", "key Submit");
            var (letter, first, second, third, background) = ranks[rank];
            Assert.Contains(">" + letter + "</color>", Text("rank"));
            Assert.Equal(third, G.enemyNo);
            Assert.Equal(background, G.BattleBg);
            Assert.Equal("select" + G.listEnemy2[first, 4], Animation("select1"));
            Assert.Equal("select" + G.listEnemy2[second, 4], Animation("select2"));
            // Rank 0 uses factor 2 rather than 0, so its rewards are not zero.
            Assert.Equal(G.listEnemy2[first, 2] * (rank == 0 ? 2 : rank * 2) + "G", Text("reward1"));
        }

        Given(g => { g.nextScene = "BattleSele"; g.bat1 = 1; });
        Run("scene BattleSele");
        // Cancel logs only the Booo sound; the room loads after the wait.
        Assert.Equal(new[] { "sound Booo" }, Run("key Cancel"));
        Assert.Contains("scene myRoom loaded", Run("wait 0.2"));
    }
}
