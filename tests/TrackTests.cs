/*
 * Plays the track race: the countdown to GO, taps that push the runner, the finish line ending the
 * race, the recruiter cutscene and the move to the airport. TrackSceneManager's CURRENTSTATE tells
 * the tests when the race starts and ends. The runner's Rigidbody2D shows how much each tap
 * pushes.
 */
using UnityEngine;
using Xunit;

public class TrackTests
{
    static TrackSceneManager Manager => Game.Get<TrackSceneManager>("TrackSceneManager");
    static Rigidbody2D Runner => Game.Get<Rigidbody2D>("Runner");

    [Fact]
    public void TappingToTheFinishLineEndsTheRaceThenTheClipboardLeadsToTheAirport()
    {
        Game.Start("Track");
        // The countdown reaches GO within 6.1 s.
        Game.Run("wait 6.1");
        Assert.Equal(TrackSceneManager.TrackSceneState.GO, Manager.CURRENTSTATE);
        // Taps every 0.2 s, at most 50 times, and stops as soon as the state leaves GO.
        for (int i = 0; i < 50 && Manager.CURRENTSTATE == TrackSceneManager.TrackSceneState.GO; i++)
            Game.Run("interact", "wait 0.2");
        Assert.Equal(TrackSceneManager.TrackSceneState.FINISH, Manager.CURRENTSTATE);
        Assert.True(Runner.transform.position.x >= 19);
        // The loop alone could run to 6.1 + 10 = 16.1 s, so a time under 15 s means the race ended
        // early, with the runner at x 19 or more.
        Assert.True(Game.Time < 15, "the finish line, not the race timer, ended the race");

        // Eight seconds later, the recruiter is in Recruiting with startRecruiting cleared, the
        // clipboard shows and the banner is gone. Twelve seconds after that, the airport loads.
        Game.Run("wait 8");
        Animator recruiter = Game.Get<Animator>("RightRecruiter");
        Assert.True(recruiter.GetCurrentAnimatorStateInfo(0).IsName("Recruiting"));
        Assert.False(recruiter.GetBool("startRecruiting"), "the cutscene is started once, not again every frame");
        Assert.NotNull(GameObject.Find("ClipboardPaper"));
        Assert.Null(GameObject.Find("FinishBanner"));
        Game.Run("wait 12");
        Assert.Equal(DischargedGameScenes.SceneName.Track, Game.State.lastPlayerLocation);
        Assert.Equal("03-Airport", Game.Scene);
    }

    [Fact]
    public void TapsBeforeGoDoNothingAndQuickTapsPushHarderThanSlowOnes()
    {
        Game.Start("Track");
        // Taps from 3.5 s fall before GO, so the runner stays at x = 0 with no velocity.
        Game.Run("wait 3.5", "interact", "wait 0.1", "interact", "wait 0.1", "interact", "wait 2");
        Assert.Equal(0, Runner.velocity.x);
        Assert.Equal(0, Runner.transform.position.x);

        // Three warm-up taps 0.1 s apart come first. The next tap, 0.1 s after the last, measures
        // quickPush. One half a second later measures slowPush. Both are velocity changes over a
        // single 0.02 s wait.
        Game.Run("wait 1", "interact", "wait 0.1", "interact", "wait 0.1", "interact", "wait 0.1");
        float before = Runner.velocity.x;
        Game.Run("interact", "wait 0.02");
        float quickPush = Runner.velocity.x - before;
        Game.Run("wait 0.48");
        before = Runner.velocity.x;
        Game.Run("interact", "wait 0.02");
        float slowPush = Runner.velocity.x - before;
        Assert.True(slowPush > 0);
        Assert.True(quickPush > slowPush * 1.5f, $"{quickPush} vs {slowPush}");
    }
}
