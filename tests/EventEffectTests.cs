/*
 * Checks the Event scene's dialogue branches and the CFX effect scripts. Event tests set GManager
 * fields, load the scene and read which block or scene it starts; effect tests spawn named objects
 * carrying one or more effect scripts, let time pass and check their rotation, position, particle
 * state and removal, then count the FxHart effects that Battle creates.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EventEffectTests : Play
{
    [Fact]
    public void TheEventScenePlaysTheNyamiTalkOnceThenReturnsToTitle()
    {
        Given(g => { g.rank = 1; g.story = 2; g.nextScene = "EventL2"; });
        Assert.Contains("block nyami1", Run("scene EventL2"));
        Assert.Equal((3f, 1, 1, "", "talk"), (G.story, G.end1, G.Album[3], G.nextScene, G.gameState));
        Assert.Equal(new[] { "block story1-2" }, Run("send talkNyami"));
        Assert.Equal(new[] { "scene title loaded", "music Title" }, Run("send talkEnd3", "wait 0.02"));
        G.end = 1;
        // Skip(1) drops the scene-loaded line so only the talk block is compared.
        Assert.Equal(new[] { "block story1-3" }, Run("scene Event", "send talkNyami").Skip(1));
    }

    [Fact]
    public void TheEventSceneChecksItsBranchesInOrder()
    {
        // Every case also meets the condition of the case after it, so each expected block shows
        // that the earlier branch wins.
        var cases = new (Action<GManager> set, string block)[]
        {
            (g => { g.hosyu = 99; g.arute = 99; }, "scene title loaded"),
            (g => { g.arute = 99; g.stress = 100; g.chaID = 2; }, "block badend3-2"),
            (g => { g.stress = 100; g.hate = 100; }, "block badend"),
            (g => { g.hate = 100; g.rank = 0; }, "block badend2"),
            (g => { g.rank = 0; g.story = 2; }, "block story1-1"),
            (g => { g.rank = 1; g.story = 2; g.end1 = 1; }, "block nyami1-2"),
        };
        foreach (var (set, block) in cases)
        {
            Given(set);
            // Index 1 is the first line after "scene Event loaded".
            Assert.Equal(block, Run("scene Event", "wait 0.02")[1]);
            Assert.Equal(block.StartsWith("block") ? "talk" : "", G.gameState);
        }
        Assert.Equal((1f, 1), (G.end, G.Album[3]));

        Given(g => { g.rank = 1; g.story = 3; });
        // With rank 1 and story 3 no branch matches, so only the load line is logged and no
        // dialogue starts.
        Assert.Single(Run("scene Event"));
        Assert.Equal("", G.gameState);
    }

    [Fact]
    public void EffectsTurnMoveStopAndRemoveTheirObjects()
    {
        Run("scene Event", "spawn spin CFX_AutoRotate", "spawn dir CFX_Demo_RandomDir", "spawn orbit CFX_Demo_RotateCamera",
            "spawn shot CFX_Demo_Translate CFX_AutoStopLoopedEffect CFX_AutoDestructShuriken", "spawn drift CFX_Demo_RandomDirectionTranslate");
        Object("spin").GetComponent<CFX_AutoRotate>().rotation = new Vector3(0, 0, 90);
        Object("orbit").transform.position = new Vector3(2, 0, 0);
        Run("wait 1");

        // A rotation of 90 per second for one second is expected to end at z = 90.
        Assert.Equal(90, Object("spin").transform.eulerAngles.z, 1);
        Assert.InRange(Object("dir").transform.eulerAngles.y, 0, 360);
        // Starting at (2, 0, 0), the object is expected to have turned 30° about the y axis around
        // the origin: 2cos30 ≈ 1.73 and -2sin30 = -1.
        Assert.Equal(new Vector3(1.73f, 0, -1).ToString(), Object("orbit").transform.position.ToString());
        Assert.Equal(30, Object("shot").transform.position.magnitude, 1);
        var drift = Object("drift").transform.position;
        Assert.Equal((0f, 0f), (drift.x, drift.y));
        Assert.InRange(drift.z, 0.01f, 30f);

        Run("wait 1.6");
        // At 2.6 s the looped particles are expected to have stopped and the translate script to
        // be disabled; by 3.1 s the object is gone.
        Assert.False(Object("shot").GetComponent<ParticleSystem>().IsAlive(true));
        Assert.False(Object("shot").GetComponent<CFX_Demo_Translate>().enabled);
        Run("wait 0.5");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "shot");

        Given(g => { g.bat1 = 2; });
        Run("scene Battle");
        // Battle is expected to spawn three FxHart copies that remove themselves within 1.5 s.
        Assert.Equal(3, Engine.Objects.Count(o => o.name == "FxHart(Clone)"));
        Run("wait 1.5");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "FxHart(Clone)");
    }
}
