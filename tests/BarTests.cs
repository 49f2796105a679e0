/*
 * Plays the Bar scene under different saved-state arguments and checks each path's outcome: the
 * vet drinking and leaving, the friend's invitation, passing out or getting controls back after
 * the drinking game, which scene loads next, and the TV icon pool. The extra arguments to
 * Game.Start are name=value settings that the tests later read back as GameManager fields. Locked
 * controls are detected by comparing the player's x before and after walking input.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BarTests
{
    static Transform Player => GameObject.Find("Player").transform;

    [Fact]
    public void TheVetDrinksWithThePlayerGoesHomeAndTheFriendInvitesToTheDrinkingGame()
    {
        Game.Start("Bar", "playerCharacterSelection=Female");
        // The invitation bubble is enabled within 3.5 s of the scene starting.
        Game.Run("wait 3.5");
        SpriteRenderer bubble = Game.Get<SpriteRenderer>("InvitationBubble");
        Assert.True(bubble.enabled);

        // Walking right for 1.2 s hides the bubble. A further second of input leaves x unchanged,
        // so movement is locked while the vet scene plays.
        Game.Run("move 1 0", "wait 1.2", "move 0 0");
        Assert.False(bubble.enabled);
        float x = Player.position.x;
        Game.Run("move 1 0", "wait 1", "move 0 0");
        Assert.Equal(x, Player.position.x);
        Game.Run("wait 4");
        Assert.True(Game.State.BarVetWentHome);
        Assert.Null(GameObject.Find("Vet"));
        // Only the friend matching the Female selection is spawned, under its prefab name with the
        // (Clone) suffix.
        Assert.NotNull(GameObject.Find("FemaleFriend(Clone)"));
        Assert.Null(GameObject.Find("MaleFriend(Clone)"));

        // Two seconds of walking still leave the player short of x = 5.5. About 1.5 s later, the
        // drinking game loads with Bar recorded as the last location.
        Game.Run("move 1 0", "wait 2", "move 0 0", "wait 3");
        Assert.True(Player.position.x < 5.5f, "the invitation locked the controls");
        Game.Run("wait 1.5");
        Assert.Equal(DischargedGameScenes.SceneName.Bar, Game.State.lastPlayerLocation);
        Assert.Equal("06-DrinkingGame", Game.Scene);
    }

    [Fact]
    public void AfterLosingTheDrinkingGameTheFriendAndThenThePlayerPassOutAndTheGameGoesToTheStreet()
    {
        // Returning from a lost game places the player at x = 4 facing left. Three seconds of left
        // input then leave x at 4 until the street loads.
        Game.Start("Bar", "HasPlayedDrinkingGame=true", "lastPlayerLocation=DrinkingGame", "BarVetWentHome=true");
        Game.Run("wait 0.1");
        Assert.Equal(new Vector3(4, 0, 0), Player.position);
        Assert.Equal(PlayerController.PlayerDirection.Left, Game.Get<PlayerController>("Player").GetCurrentPlayerDirection());
        Assert.True(GameObject.Find("Body").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("PassedOut"));
        Game.Run("move -1 0", "wait 3", "move 0 0");
        Assert.Equal(4, Player.position.x);
        Game.Run("wait 1.2");
        Assert.Equal(DischargedGameScenes.SceneName.Bar, Game.State.lastPlayerLocation);
        Assert.Equal("04-Street", Game.Scene);
    }

    [Fact]
    public void AfterWinningTheControlsComeBackOnceTheFriendHasPassedOut()
    {
        // After a win, left input does nothing for about 1.9 s while the friend passes out. Half a
        // second later the player has moved left and the scene is still the bar.
        Game.Start("Bar", "HasPlayedDrinkingGame=true", "HasBeatDrinkingGame=true", "lastPlayerLocation=DrinkingGame");
        Game.Run("move -1 0", "wait 1.9");
        Assert.Equal(4, Player.position.x);
        Game.Run("wait 0.5");
        Assert.True(Player.position.x < 4);
        Assert.Equal("05-Bar", Game.Scene);
    }

    [Fact]
    public void HavingPlayedArrivingFromTheStreetGoesStraightToTheDrinkingGame()
    {
        // Once the game has been played, arriving from the street loads the drinking game within
        // 1.2 s, without any input.
        Game.Start("Bar", "HasPlayedDrinkingGame=true", "lastPlayerLocation=Street");
        Game.Run("wait 1.2");
        Assert.Equal("06-DrinkingGame", Game.Scene);
    }

    [Fact]
    public void StandingByTheTvSpawnsIconsThatGoBackToThePoolAndWalkingAwayStopsThemEvenAfterInteract()
    {
        Game.Start("Bar");
        ObjectPool pool = Game.Get<ObjectPool>("TVIconPool");
        // Standing above the TV and interacting spawns icons, and at least one has risen above y =
        // 4 within half a second.
        Game.Run("move 0 1", "wait 0.3", "move 0 0", "interact", "wait 0.5");
        Assert.Contains(pool.GetComponentsInChildren<SpriteRenderer>(), icon => icon.transform.position.y > 4);

        // After walking down and waiting 1.5 s, the pool is checked every 0.1 s for 8 s in all, so
        // an icon spawned late by the earlier interact would still be caught.
        Game.Run("move 0 -1", "wait 0.3", "move 0 0", "wait 1.5");
        for (int i = 0; i < 80; i++)
        {
            Assert.Empty(pool.GetComponentsInChildren<IconBehavior>());
            Game.Run("wait 0.1");
        }
    }
}
