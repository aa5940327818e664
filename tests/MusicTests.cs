/*
 * Checks that loading Logo and then Loading leaves a single SoundManager object, and that PlayBgm
 * logs a track only when that type is not already playing, again after StopBgm, or when the type
 * changes.
 */
using UnityEngine;
using Xunit;

public class MusicTests : Play
{
    [Fact]
    public void OneSoundManagerPlaysEachTypeOnceUntilStopped()
    {
        Run("scene Logo", "scene Loading");
        var manager = SoundManager.soundManager;
        Assert.Single(Engine.Objects, o => o.name == "SoundManager");

        Assert.Equal(new[] { "music Title" }, Log(() => manager.PlayBgm(BGMType.Title)));
        Assert.Equal("Title", manager.GetComponent<AudioSource>().clip.name);
        Assert.Empty(Log(() => manager.PlayBgm(BGMType.Title)));
        Assert.Equal(new[] { "music stopped" }, Log(manager.StopBgm));
        Assert.Equal(new[] { "music Title" }, Log(() => manager.PlayBgm(BGMType.Title)));
        Assert.Equal(new[] { "music EVtanosi" }, Log(() => manager.PlayBgm(BGMType.tanosi)));
    }

    static string[] Log(System.Action act)
    {
        // The log is cleared first so only lines logged by act are returned.
        Engine.Log.Clear();
        act();
        return Engine.Log.ToArray();
    }
}
