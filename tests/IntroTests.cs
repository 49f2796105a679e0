/*
 * Plays the character-select intro. It waits for the fade to clear, walks to the female choice so
 * the confirm bubble shows, and walks away to hide it. It then checks that interacting there
 * leaves Male selected, records Intro and loads the track.
 */
using UnityEngine;
using Xunit;

public class IntroTests
{
    [Fact]
    public void PickingFemaleShowsTheBubbleAndInteractFadesOutWithTheChoice()
    {
        Game.Start("Intro");
        Game.Run("interact", "wait 2");
        // Within 2 s of the first interact, the fade image's alpha is 0.
        Assert.Equal(0, Game.Get<UnityEngine.UI.Image>("Fade").color.a);

        // Left for 1.5 s, then a small right step and up input, stops the player at the female
        // choice.
        Game.Run("move -1 0", "wait 1.5", "move 0.3 0", "move 0 1", "wait 0.5");
        Animator bubble = Game.Get<Animator>("ConfirmBubble");
        Assert.True(bubble.GetBool("ShowInteractBubble"));
        Assert.True(bubble.GetBool("IsFemaleSelected"));
        Assert.Equal(GameManager.PlayerCharacterSelection.Female, Game.State.playerCharacterSelection);

        // Walking right for half a second puts the female animator in F_select_idle and clears the
        // interact bubble.
        Game.Run("move 1 0", "wait 0.5");
        Assert.True(Game.Get<Animator>("Female").GetCurrentAnimatorStateInfo(0).IsName("F_select_idle"));
        Assert.False(bubble.GetBool("ShowInteractBubble"));

        // Interacting from this spot sets the selection to Male and loads 02-Track within 1.5 s.
        Game.Run("interact", "wait 1.5");
        Assert.Equal(GameManager.PlayerCharacterSelection.Male, Game.State.playerCharacterSelection);
        Assert.Equal(DischargedGameScenes.SceneName.Intro, Game.State.lastPlayerLocation);
        Assert.Equal("02-Track", Game.Scene);
    }
}
