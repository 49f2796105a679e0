/*
 * Plays the drinking game with scripted tap patterns and checks the win, the loss after six drinks
 * with no taps, and how tap speed moves the arm. The arm is measured by the held bottle's
 * rotation, and the loss by bottles on the table and the hint animator. Each test waits for scene
 * changes through Game.Scene or fixed delays.
 */
using System;
using UnityEngine;
using Xunit;

public class DrinkingGameTests
{
    static Animator Hint => Game.Get<Animator>("HintThoughtBubble");

    /// <summary>The held bottle's angle about z, in degrees.</summary>
    static float Arm => 2 * MathF.Atan2(GameObject.Find("HeldBottle").transform.rotation.z, GameObject.Find("HeldBottle").transform.rotation.w) * 180 / MathF.PI;

    [Fact]
    public void QuickTapsKeepTheArmLowUntilTheWin()
    {
        Game.Start("DrinkingGame", "playerCharacterSelection=Female");
        Game.Run("wait 0.1");
        Assert.NotNull(GameObject.Find("FemaleFriend(Clone)"));
        // Arm reads the angle from the quaternion. For a pure z rotation by θ, z = sin(θ/2) and w
        // = cos(θ/2), so 2·Atan2(z, w) = θ. For example, z = 0.2588 and w = 0.9659 give 30
        // degrees.
        float highestAfterWin = 0;
        // The loop stops only when the scene changes. A tap comes on every fifth 0.02 s step,
        // which is every 0.1 s.
        for (int frame = 0; Game.Scene == "06-DrinkingGame"; frame++)
        {
            // Only angles after the win count toward the highest value, so the lift before the win
            // is ignored.
            if (Game.State.HasBeatDrinkingGame)
                highestAfterWin = Math.Max(highestAfterWin, Arm);
            Game.Run(frame % 5 == 0 ? "interact" : "", "wait 0.02");
        }
        Assert.True(Game.State.HasPlayedDrinkingGame);
        Assert.True(Game.State.HasBeatDrinkingGame);
        Assert.True(highestAfterWin < 45, $"{highestAfterWin}: the arm lowers once, without going back to the mouth");
        Assert.Equal(DischargedGameScenes.SceneName.DrinkingGame, Game.State.lastPlayerLocation);
        Assert.Equal("05-Bar", Game.Scene);
    }

    [Fact]
    public void WithNoTapsSixDrinksLoseTheGame()
    {
        Game.Start("DrinkingGame");
        // After 26 s with no taps, exactly three table bottles are visible and the hint is in its
        // Flash state without the down arrow.
        Game.Run("wait 26");
        Assert.Equal(3, Array.FindAll(Game.Get<DrinkingGameSceneManager>("DrinkingGameSceneManager").bottlesOnTable, b => b.GetComponent<SpriteRenderer>().enabled).Length);
        Assert.True(Hint.GetCurrentAnimatorStateInfo(0).IsName("Flash"));
        Assert.False(Hint.GetBool("FlashDownArrow"));
        // The down-arrow flag is set 16 s later, but the game is only marked as played after about
        // 10 s more, when the bar loads with a loss.
        Game.Run("wait 16");
        Assert.True(Hint.GetBool("FlashDownArrow"), "the hint flashes again after the fifth drink");
        Assert.False(Game.State.HasPlayedDrinkingGame);
        Game.Run("wait 10");
        Assert.True(Game.State.HasPlayedDrinkingGame);
        Assert.False(Game.State.HasBeatDrinkingGame);
        Assert.Equal("05-Bar", Game.Scene);
    }

    [Fact]
    public void QuickTapsPushTheArmMoreThanSlowOnesAndNeverBelowItsStart()
    {
        Game.Start("DrinkingGame");
        // Five taps 0.04 s apart from the start must not push the arm below its starting angle,
        // allowing 0.01 degrees of float error.
        for (int i = 0; i < 5; i++)
            Game.Run("interact", "wait 0.04");
        Assert.True(Arm >= -0.01f);

        // quickDrop measures a tap 0.02 s after the previous one, and slowDrop a tap about a
        // second after it. Both compare the angle across one 0.02 s wait.
        Game.Run("wait 1", "interact", "wait 0.1");
        float before = Arm;
        Game.Run("interact", "wait 0.02");
        float quickDrop = before - Arm;
        Game.Run("wait 0.98");
        before = Arm;
        Game.Run("interact", "wait 0.02");
        float slowDrop = before - Arm;
        Assert.True(quickDrop > 5, $"{quickDrop}");
        Assert.True(slowDrop < 0, $"{slowDrop}: a tap a second after the last barely slows the rise");
    }
}
