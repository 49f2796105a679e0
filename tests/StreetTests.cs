/*
 * Plays the street hub and checks where the player arrives from each earlier place. It also checks
 * which doors completed places hide, how the cop reacts, and that the Frogger level opens only
 * once all four places are done.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StreetTests
{
    /// <summary>
    /// These four completion flags hide every place door when all are set.
    /// </summary>
    static readonly string[] AllDone = { "HasBeatDrinkingGame=true", "HasBeatVALevel=true", "HasPlayedUniversity=true", "HasPlayedArcade=true" };
    static Vector3 Player => GameObject.Find("Player").transform.position;

    [Fact]
    public void WithAllPlacesDoneTheDoorsAreHiddenAndTheCopLeavingOpensTheFroggerLevel()
    {
        // Concat appends the completion flags after the scene name and the arrival argument.
        Game.Start(new[] { "Street", "lastPlayerLocation=Bar" }.Concat(AllDone));
        Game.Run("wait 0.1");
        // Arriving from the Bar puts the player at x = 6, and the camera follows to within one
        // decimal place.
        Assert.Equal(6, Player.x, 2);
        Assert.Equal(6, GameObject.Find("Main Camera").transform.position.x, 1);
        foreach (string door in new[] { "BarDoor", "VADoor", "UniversityDoor", "ArcadeDoor", "FroggerLevel" })
            Assert.Null(GameObject.Find(door));

        // Walking left for 2 s reaches the cop, who fades out and locks the controls. Right input
        // for 1 s leaves x unchanged. The level appears 0.6 s later, and half a second after that
        // the player moves again.
        Game.Run("move -1 0", "wait 2", "move 0 0");
        float lockedAt = Player.x;
        Assert.True(Game.Get<Animator>("Cop").GetCurrentAnimatorStateInfo(0).IsName("FadeOut"));
        Game.Run("move 1 0", "wait 1");
        Assert.Equal(lockedAt, Player.x);
        Game.Run("wait 0.6");
        Assert.NotNull(GameObject.Find("FroggerLevel"));
        Game.Run("wait 0.5");
        Assert.True(Player.x > lockedAt, "the controls came back");
    }

    /// <summary>
    /// Each arrival argument maps to a spawn x. Airport gives -3, DrinkingGame 6, VAIntro 12,
    /// University 18 and Arcade 24, so the places sit six units apart.
    /// </summary>
    [Theory]
    [InlineData("lastPlayerLocation=Airport", -3)]
    [InlineData("lastPlayerLocation=DrinkingGame", 6)]
    [InlineData("lastPlayerLocation=VAIntro", 12)]
    [InlineData("lastPlayerLocation=University", 18)]
    [InlineData("lastPlayerLocation=Arcade", 24)]
    public void ThePlayerArrivesByThePlaceHeCameFrom(string cameFrom, float x)
    {
        Game.Start("Street", cameFrom);
        // One 0.02 s wait is enough for the arrival position to be applied.
        Game.Run("wait 0.02");
        Assert.Equal(x, Player.x);
    }

    [Fact]
    public void BeforeAllPlacesAreDoneTheCopOnlyReactsAndOnlyThoseDoneHideTheirDoors()
    {
        // Only the VA level and the arcade are done, so only those two doors disappear.
        Game.Start("Street", "HasBeatVALevel=true", "HasPlayedArcade=true");
        Game.Run("wait 0.1");
        Assert.Null(GameObject.Find("VADoor"));
        Assert.Null(GameObject.Find("ArcadeDoor"));
        Assert.NotNull(GameObject.Find("BarDoor"));
        Assert.NotNull(GameObject.Find("UniversityDoor"));

        // Approaching the cop sets ShouldReact. Walking back and waiting 3 s clears it, and with
        // places still undone no Frogger level opens.
        Game.Run("move -1 0", "wait 0.5", "move 0 0", "wait 0.1");
        Animator cop = Game.Get<Animator>("Cop");
        Assert.True(cop.GetBool("ShouldReact"));
        Game.Run("move 1 0", "wait 0.5", "move 0 0", "wait 3");
        Assert.False(cop.GetBool("ShouldReact"));
        Assert.Null(GameObject.Find("FroggerLevel"));
    }

    [Fact]
    public void WalkingIntoTheBarDoorFadesToTheBar()
    {
        // From the default start, walking right for 2.5 s enters the bar door.
        Game.Start("Street");
        Game.Run("move 1 0", "wait 2.5");
        Assert.Equal(DischargedGameScenes.SceneName.Street, Game.State.lastPlayerLocation);
        Assert.Equal("05-Bar", Game.Scene);
    }
}
