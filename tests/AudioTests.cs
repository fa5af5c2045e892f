/*
 * Checks the game's sound cues by starting a game, moving the player into triggers, and reading
 * what the speaker printed into Play.Speaker. Each test relies on StartGame resetting that log, so
 * asserting on its last line sees only the cue just caused.
 */
using PointsOfInterest;
using UnityEngine;
using Xunit;

public class AudioTests
{
    [Fact]
    public void TheAmbienceAndTheIntroLinePlayAtGameStart()
    {
        Play.StartGame();
        Assert.Equal("[speaker] Ambience: ambience\n[speaker] Voice: introVoiceClip\n", Play.Speaker.ToString().ReplaceLineEndings("\n"));
    }

    [Fact]
    public void NearingThePozzoPlaysItsHintAndEnteringItPlaysItsLineAndMarksItVisited()
    {
        Play.StartGame();
        var pozzo = Play.Find<Pozzo>().transform.position;
        // Standing 0.8 units off the well's point reaches its hint trigger but not its entry
        // trigger, so the hint plays and no visit is recorded yet.
        Play.StepIn(pozzo + new Vector3(0.8f, 0, 0));
        Assert.Contains("[speaker] Ambience: pozzoHintClip", Play.Speaker.ToString());
        Assert.False(Scenes.Game.playerManager.IsPozzoVisited());

        Play.StepIn(pozzo);
        Assert.True(Scenes.Game.playerManager.IsPozzoVisited());
        Assert.EndsWith("[speaker] Voice: pozzoVoiceClip", Play.Speaker.ToString().TrimEnd());
    }

    [Fact]
    public void TheCeppoAreaPlaysItsClipAndEachLaterAreaItsIntroThenItsOwnLoop()
    {
        Play.StartGame();
        Play.Visit<Pozzo>();
        Play.Cross(14, 2, new Vector3(1, 0, 0));
        Assert.EndsWith("[speaker] Music: ceppoClip", Play.Speaker.ToString().TrimEnd());

        Play.Visit<CeppoDiLegno>();
        Play.Cross(20, 3, new Vector3(0, 0, 1));
        Assert.EndsWith("[speaker] Music: stagnoIntroClip", Play.Speaker.ToString().TrimEnd());
        // The switch from intro to loop comes after 1.9 s but by 2.1 s, so these two waits bracket
        // it.
        Commands.Run("wait 1.9");
        Assert.DoesNotContain("stagnoLoopClip", Play.Speaker.ToString());
        Commands.Run("wait 0.2");
        Assert.EndsWith("[speaker] Music: stagnoLoopClip", Play.Speaker.ToString().TrimEnd());

        // Entering the Baita area during the Tomba intro: the Tomba's coroutine must not start its loop.
        Play.Visit<Stagno>();
        Play.Cross(15, 5, new Vector3(-1, 0, 0));
        Play.Visit<Tomba>();
        // Crossing (10, 7) upward right after visiting the Tomba enters the Baita area within the
        // Tomba intro.
        Play.Cross(10, 7, new Vector3(0, 0, 1));
        Commands.Run("wait 2.1");
        Assert.EndsWith("[speaker] Music: baitaLoopClip", Play.Speaker.ToString().TrimEnd());
        Assert.DoesNotContain("tombaLoopClip", Play.Speaker.ToString());
    }
}
