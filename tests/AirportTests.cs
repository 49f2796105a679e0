/*
 * Plays the Airport scene and checks room transitions: which rooms are active, where the player
 * and camera end up after going through doors, and that a door touched mid-slide is ignored. Each
 * test starts the scene afresh with Game.Start and drives it with timed commands through Game.Run.
 * The helper properties then read positions back. Room looks a room up in the RoomTransition
 * component's allRooms list rather than searching the scene by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AirportTests
{
    /// <summary>
    /// First throws InvalidOperationException when no room has the name, instead of returning null.
    /// </summary>
    static GameObject Room(string name) => Game.Get<RoomTransition>("RoomTransition").allRooms.First(r => r.name == name).gameObject;
    static Vector3 Player => GameObject.Find("Player").transform.position;
    static Vector3 Camera => GameObject.Find("Main Camera").transform.position;

    [Fact]
    public void WalkingThroughADoorAndBackLandsByTheDestinationDoorWithTheCameraOnTheNewRoom()
    {
        Game.Start("Airport");
        Game.Run("wait 0.1");
        Assert.True(Room("Terminal").activeSelf);
        Assert.False(Room("Gates").activeSelf);

        // Walking right for 1.1 s reaches the Gates door. The Terminal stays active for about
        // another half second while the slide runs, and only then is it turned off.
        Game.Run("move 1 0", "wait 1.1", "move 0 0");
        Assert.True(Room("Terminal").activeSelf, "the old room stays for the slide");
        Game.Run("wait 0.5");
        Assert.False(Room("Terminal").activeSelf);
        // After the slide, Gates sits at the origin, the player stands by its left door at x = -5,
        // and the camera is centred on the room at z = -10.
        Assert.Equal(Vector3.zero, Room("Gates").transform.position);
        Assert.Equal(new Vector3(-5, 0, 0), Player);
        Assert.Equal(new Vector3(0, 0, -10), Camera);

        // Walking back left through the same door lands the player at x = 5, the mirror of the
        // arrival, and the camera returns to the origin.
        Game.Run("move -1 0", "wait 0.5", "move 0 0", "wait 0.5");
        Assert.True(Room("Terminal").activeSelf);
        Assert.False(Room("Gates").activeSelf);
        Assert.Equal(new Vector3(5, 0, 0), Player);
        Assert.Equal(new Vector3(0, 0, -10), Camera);

        // Up for 0.4 s, then left for 0.85 s and up again, takes the player through the north door
        // into Baggage.
        Game.Run("move 0 1", "wait 0.4", "move 0 0");
        Game.Run("move -1 0", "wait 0.85", "move 0 0", "move 0 1", "wait 0.4", "move 0 0", "wait 0.5");
        Assert.True(Room("Baggage").activeSelf);
        Assert.False(Room("Terminal").activeSelf);
        // This overload of Assert.Equal compares to two decimal places, so a y such as -2.004
        // passes.
        Assert.Equal(-2, Player.y, 2);
    }

    [Fact]
    public void ADoorTouchedDuringASlideStartsNothing()
    {
        Game.Start("Airport");
        Game.Run("move 1 0", "wait 1.1", "move 0 0");
        // OnInRange is called directly while the slide into Gates is still running. A second later
        // Gates is still active, Baggage never loaded and the player keeps its arrival spot.
        Game.Get<TransitionDoor>("TerminalNorthDoor").OnInRange(Game.Get<Interactor>("Player"));
        Game.Run("wait 1");
        Assert.True(Room("Gates").activeSelf);
        Assert.False(Room("Baggage").activeSelf);
        Assert.Equal(new Vector3(-5, 0, 0), Player);
    }
}
