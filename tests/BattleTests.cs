/*
 * Plays the Battle scene through Program commands and checks the rhythm fight: enemy HP, turns and
 * tempo chosen from rank, enemy and stats, note fall speed, hit damage with luck and fever,
 * healing, misses and the win and lose endings. Battle sets GManager fields through Given, loads
 * the scene and waits 2.3 s until gameState is "start"; Fight then either taps or idles until a
 * condition holds and returns everything it logged. Labels, Slider and Heights read the spawned
 * damage texts, named sliders and note heights out of Engine.Objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : Play
{
    /// <summary>A battle past its opening, with notes about to fall.</summary>
    static void Battle(Action<GManager> set)
    {
        // set runs last, so each test's values override these defaults.
        Given(g => { g.bat1 = 2; g.Lan = "L2"; g.chaID = 1; g.Lck = 0; set(g); });
        Run("scene Battle", "wait 2.3");
        Assert.Equal("start", G.gameState);
    }

    /// <summary>Plays on, tapping the three lanes every 0.12 s or not at all, until the condition holds.</summary>
    static List<string> Fight(bool tap, Func<bool> until)
    {
        var log = new List<string>();
        // A tap round presses all three lanes at once and then waits 0.1 s; the loop is capped at
        // 2000 rounds, and the Assert after it fails if the condition never came true.
        for (int i = 0; i < 2000 && !until(); i++) log.AddRange(tap ? Run("key Left Right Up", "wait 0.1") : Run("wait 0.12"));
        Assert.True(until());
        return log;
    }

    static IEnumerable<string> Labels() => Engine.Objects.Where(o => o.name == "DamageObj(Clone)").Select(o => o.GetComponent<Text>().text);
    static Slider Slider(string name) => Object(name).GetComponent<Slider>();
    static float[] Heights(string note) => Engine.Objects.Where(o => o.name == note + "(Clone)").Select(o => o.transform.position.y).ToArray();

    [Fact]
    public void TappingTheNotesInTheZoneWinsMoneyAndGoesBackToTheRoom()
    {
        Given(g => { g.bat1 = 1; g.Lan = "L2"; g.Pow = 40; g.Lck = 0; g.enemyNo = 0; g.money = 1000; });
        var log = Run("scene Battle", "wait 2.3");
        Assert.Contains("music battle1", log);
        Assert.Contains("block sousaL2", log);
        Assert.Equal((3, 50f), (G.turn, Slider("HpSliderE").maxValue));
        Assert.True(Object("battleCha7").activeSelf);
        Assert.False(Object("battleCha5").activeSelf);
        Run("send talkEnd");
        var start = new[] { Heights("maruR"), Heights("maruL"), Heights("maruC") };
        Assert.All(start, lane => Assert.NotEmpty(lane));
        Run("wait 1");
        // Notes are expected to fall 50 × 0.15 = 7.5 units during the one-second wait, so a note
        // at y = 10 should be at 2.5, within the 0.01 tolerance below.
        Assert.Equal(start[0].Select(y => y - 50 * 0.15f), Heights("maruR"), new Tolerance());

        log = Fight(true, () => G.gameState == "keymati");
        Assert.Contains(Labels(), l => l.Contains("PERFECT") || l.Contains("GOOD"));
        Assert.DoesNotContain(Labels(), l => l.Contains("MISS"));
        Assert.Contains("block winL2", log);
        // A win is expected to raise money from 1000 to 1200 and to set the first Album entry.
        Assert.Equal((1200f, 1, 299, 50f), (G.money, G.Album[0], G.life, G.NowHp));

        log = Run("key Submit", "wait 0.3");
        Assert.Contains("scene myRoomL2 loaded", log);
        Assert.Contains("music sleep", log);
    }

    class Tolerance : IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => Math.Abs(a - b) < 0.01f;
        /// <summary>
        /// A constant hash keeps floats that Equals treats as equal from being told apart by their
        /// hash.
        /// </summary>
        public int GetHashCode(float f) => 0;
    }

    [Fact]
    public void EnemyHpTempoAndTurnsFollowRankEnemyAndStats()
    {
        foreach (var (rank, hp) in new[] { (0f, 50f), (2f, 100f), (3f, 200f), (4f, 275f) })
        {
            Battle(g => { g.rank = rank; g.enemyNo = 0; });
            Assert.Equal(hp, Slider("HpSliderE").value);
        }
        // One extra turn each comes from MaxHp reaching 100 and from Gts reaching 30: (99, 29)
        // gives 3 turns, (100, 0) and (50, 30) give 4, (100, 30) gives 5; the turn4 and turn5
        // markers follow.
        foreach (var (maxHp, gts, turns) in new[] { (99f, 29f, 3), (100f, 0f, 4), (50f, 30f, 4), (100f, 30f, 5) })
        {
            Battle(g => { g.MaxHp = maxHp; g.Gts = gts; g.enemyNo = 9; });
            Assert.Equal((turns, maxHp), (G.turn, Slider("HpSlider").value));
            Assert.Equal(turns > 3, Object("turn4").activeSelf);
            Assert.Equal(turns > 4, Object("turn5").activeSelf);
        }
        Assert.Equal((3.9f, 0.19f, BGMType.battleAru), (G.BgmTmp, G.bpm, SoundManager.playingBGM));
    }

    [Fact]
    public void TheTurnsHitsBecomeDamageDoubledByLuckOrTripledByFever()
    {
        foreach (var (lck, gts, label, factor, sound) in new[] { (0f, 0f, "<color=#ff6347>", 1, "sound damage"), (100f, 0f, "CRITICAL!!\n<color=#ff6347>", 2, "sound CRITICAL"), (0f, 100f, "FEVER!!\n", 3, "sound kyupin") })
        {
            Battle(g => { g.enemyNo = 4; g.Pow = 10; g.Lck = lck; g.Gts = gts; });
            var log = Fight(true, () => G.gameState == "attack");
            log.AddRange(Run("wait 2.5"));
            // The last label without "1aff66" skips the green heal label that a turn shows after
            // its damage.
            var shown = Labels().Last(l => !l.Contains("1aff66"));
            Assert.StartsWith(label, shown);
            // Reads the digits after the prefix, e.g. "<color=#ff6347>12</color>" gives 12.
            int damage = int.Parse(new string(shown.Substring(label.Length).TakeWhile(char.IsDigit).ToArray()));
            Assert.InRange(damage, factor * (G.Combo + 1), factor * (G.Combo + 5));
            // enemyNo 4 is expected to start at 120 HP, so the slider shows what remains after the
            // single hit.
            Assert.Equal(120 - damage, Slider("HpSliderE").value);
            Assert.Contains(sound, log);
            if (gts == 100) Assert.Equal(0, Slider("SpSlider").value);
        }
    }

    [Fact]
    public void EachTurnHealsLuckHalvedUpToMaxHp()
    {
        Battle(g => { g.enemyNo = 4; g.Pow = 5; g.Lck = 7; g.MaxHp = 50; });
        G.NowHp = 10;
        Fight(true, () => G.gameState == "attack");
        Run("wait 2.5");
        // Lck 7 halved gives 3, so NowHp goes from 10 to 13; in the second round 49 + 3 is capped
        // at MaxHp 50.
        Assert.Equal((13f, "start"), (G.NowHp, G.gameState));
        Assert.Equal("<color=#1aff66>3</color>", Labels().Last());
        // With MaxHp 50 and Gts 0 the battle has 3 turns, so one attack leaves 2.
        Assert.Equal(2, G.turn);
        Assert.NotEmpty(Heights("maruC"));

        G.NowHp = 49;
        Fight(true, () => G.gameState == "attack");
        Run("wait 2.5");
        Assert.Equal(50f, G.NowHp);
    }

    [Fact]
    public void MissedNotesHurtUntilTheFightIsLost()
    {
        Battle(g => { g.enemyNo = 0; g.MaxHp = 50; g.stress = 20; g.life = 100; });
        Fight(false, () => G.NowHp < 50);
        // A single miss is expected to cost between 11/3 and 15/3 HP, about 3.67 to 5.
        Assert.InRange(G.NowHp, 50 - 15 / 3f, 50 - 11 / 3f);
        Assert.Equal(("", "battle1-1"), (G.huku, Animation("battleCha1")));
        Assert.Contains("<color=#0000ff>MISS</color>", Labels());

        G.NowHp = 6;
        Fight(false, () => G.NowHp < 6);
        Assert.Equal("2", G.huku);

        var log = Fight(false, () => G.gameState == "keymati");
        Assert.Contains("block loseL2", log);
        Assert.Contains("sound lose", log);
        // Losing is expected to raise stress from 20 to 30 and lower life from 100 to 97.
        Assert.Equal((30f, 97), (G.stress, G.life));
        Assert.Contains("scene Loading loaded", Run("key Submit", "wait 0.02"));
    }

    [Fact]
    public void RunningOutOfTurnsLosesAndAStoryFightGoesToTheEvent()
    {
        Battle(g => { g.enemyNo = 2; g.nyami = 4; g.Pow = 5; });
        // Setting turn to 1 makes the first attack round the last one, so the fight ends as a
        // loss.
        G.turn = 1;
        Assert.Contains("block lose2L2", Fight(true, () => G.gameState == "keymati"));
        var log = Run("key Submit", "wait 0.02");
        Assert.Contains("scene EventL2 loaded", log);
        Assert.Equal(6, G.nyami);
    }
}
