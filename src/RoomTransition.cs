using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Neighbour links for each side. A null side has no room.
/// </summary>
public class RoomLayout : MonoBehaviour
{
    public RoomLayout northRoom;
    public RoomLayout eastRoom;
    public RoomLayout southRoom;
    public RoomLayout westRoom;

    [SerializeField] public enum Direction { North, South, East, West }
}

[System.Serializable]
public class TransitionDoorSettings
{
    public TransitionDoor trigger;
    public TransitionDoor destination;
}

/// <summary>
/// Keeps the current room at the origin with its neighbours at the fixed offsets. On a door it
/// slides the player and camera into the neighbour.
/// </summary>
public class RoomTransition : MonoBehaviour
{
    public List<RoomLayout> allRooms = new List<RoomLayout>();
    public GameObject mainCamera;
    public PlayerController playerController;
    public RoomLayout startingRoom;

    // Level design stuff where we can just adjust these in editor and not in some huge spagetti function
    public Vector3 northRoomPos;
    public Vector3 eastRoomPos;
    public Vector3 southRoomPos;
    public Vector3 westRoomPos;
    RoomLayout currentRoom;

    /// <summary>
    /// Blocks a second transition while one is running.
    /// </summary>
    bool transitioning;

    /// <summary>
    /// currentRoom is still null here, so every room is hidden before the starting room is
    /// activated.
    /// </summary>
    public void Start()
    {
        SwitchRooms(startingRoom);
    }

    /// <summary>
    /// Externally call to trigger a transition
    /// </summary>
    /// <param name="currentDoor"></param>
    public void StartTransition(TransitionDoor currentDoor)
    {
        if (transitioning == false)
        {
            StartCoroutine(ExecuteTransition(currentDoor));
        }
    }

    /// <summary>
    /// Moves the player through the door into the neighbouring room while sliding the camera.
    /// </summary>
    /// <param name="currentDoor"></param>
    /// <returns></returns>
    private IEnumerator ExecuteTransition(TransitionDoor currentDoor)
    {
        // Control stays locked for the whole slide.
        transitioning = true;
        playerController.SetControlsEnabled(false);

        // Get our current state info
        RoomLayout.Direction direction  = currentDoor.direction;
        TransitionDoor destination      = currentDoor.destination;
        // Kept before SwitchRooms replaces currentRoom.
        RoomLayout previousRoom         = currentRoom;

        // PROGRAMMERS NOTE: We'll use the initial camera position to facilitate our parallax effect these allow us to store
        // both the current state of the camera and then slide it in the correct direction based upon the co-ords provided.
        Vector3 initialCameraPosition = mainCamera.transform.position;
        Vector3 initialPlayerPosition = playerController.transform.position;
        // SwitchRooms below puts the destination room at the origin, so there the door's world
        // position is its local one. Its position now is still in the old neighbour slot.
        Vector3 destinationWorldSpace = destination.gameObject.transform.localPosition;

        // We can modify our new room and change our player position to appear at the correct position based upon our relative offset.
        // We're using the direction to determine whether we should apply the newly acquired destination offset or not.
        switch (direction)
        {
            // East and West move only x to the destination door, and North and South only y. The
            // other axes stay as they were.
            case (RoomLayout.Direction.East):
                SwitchRooms(currentRoom.eastRoom);
                playerController.transform.position = new Vector3( destinationWorldSpace.x, initialPlayerPosition.y, initialPlayerPosition.z);
                break;
            case (RoomLayout.Direction.North):
                SwitchRooms(currentRoom.northRoom);
                playerController.transform.position = new Vector3(initialPlayerPosition.x, destinationWorldSpace.y, initialPlayerPosition.z);
                break;
            case (RoomLayout.Direction.West):
                SwitchRooms(currentRoom.westRoom);
                playerController.transform.position = new Vector3(destinationWorldSpace.x, initialPlayerPosition.y, initialPlayerPosition.z);
                break;
            case (RoomLayout.Direction.South):
                SwitchRooms(currentRoom.southRoom);
                playerController.transform.position = new Vector3(initialPlayerPosition.x, destinationWorldSpace.y, initialPlayerPosition.z);
                break;
        }

        // PROGRAMMERS NOTE: We're building and collecting the players initial and final movement positions,
        // then the same for the camera.The previous room position is taken out of the switchRoom and passed into the camera end
        // as a singular Z coordinate to inform what the camera should eventually land on in terms of position.
        Vector3 cameraFinalPosition = previousRoom.transform.position;
        // Read after SwitchRooms, so this is the previous room's new neighbour slot. The camera
        // keeps its own z.
        Vector3 cameraEndPosition = new Vector3(cameraFinalPosition.x, cameraFinalPosition.y, initialCameraPosition.z);
        // The walk starts at the destination door and ends exitOffset further on.
        yield return PlayerMovementAndCameraSlide(
            playerController.transform.position,
            playerController.transform.position + currentDoor.exitOffset,
            cameraEndPosition,
            mainCamera.transform.position);

        // The previous room stays visible until the slide ends.
        previousRoom.gameObject.SetActive(false);
        playerController.SetControlsEnabled(true);
        transitioning = false;
    }

    /// <summary>
    /// PROGRAMMERS NOTE: Added a method to handle the player moving to a new position, creating parallax effect.
    /// </summary>
    /// <param name="playerStart"></param>
    /// <param name="playerEnd"></param>
    /// <param name="cameraStart"></param>
    /// <param name="cameraEnd"></param>
    /// <returns></returns>
    private IEnumerator PlayerMovementAndCameraSlide(Vector3 playerStart, Vector3 playerEnd, Vector3 cameraStart, Vector3 cameraEnd)
    {
        // Move the player separate from the camera at a fixed speed
        float playerMoveSpeed = playerController.moveSpeed;
        // Duration is distance over moveSpeed. An offset of length 3 at moveSpeed 6 takes 0.5 s.
        float moveDuration = Vector3.Distance(playerStart, playerEnd) / playerMoveSpeed;

        playerController.PlayMoveAnimation();
        float elapsedTime = 0;
        // While we haven't reached our time limit, create a linear interpolation from our room transition
        while (elapsedTime < moveDuration)
        {
            // Time is added before the lerp, so the last frame may overshoot. Vector3.Lerp clamps
            // t to 1.
            elapsedTime += Time.deltaTime;
            // We're applying the xform to move the player
            playerController.transform.position = Vector3.Lerp(playerStart, playerEnd, (elapsedTime / moveDuration));
            mainCamera.transform.position = Vector3.Lerp(cameraStart, cameraEnd, (elapsedTime / moveDuration));
            yield return null;
        }
        playerController.PlayIdleAnimation();
    }

    /// <summary>
    /// Take an incoming room and have it seamlessly take over the position and background requirements
    /// to make the transition
    /// </summary>
    /// <param name="newRoom"></param>
    private void SwitchRooms(RoomLayout newRoom)
    {
        // Neighbours of the incoming room move to the fixed slots. This includes the outgoing
        // room, which is the neighbour on the opposite side.
        if (newRoom.northRoom)
        {
            newRoom.northRoom.transform.position = northRoomPos;
        }
        if (newRoom.eastRoom)
        {
            newRoom.eastRoom.transform.position = eastRoomPos;
        }
        if (newRoom.southRoom)
        {
            newRoom.southRoom.transform.position = southRoomPos;
        }
        if (newRoom.westRoom)
        {
            newRoom.westRoom.transform.position = westRoomPos;
        }

        // The outgoing room stays active for the slide. The new room may be hidden here but is
        // reactivated right after.
        foreach (RoomLayout r in allRooms)
        {
            if (r != currentRoom)
                r.gameObject.SetActive(false);
        }

        currentRoom = newRoom;
        currentRoom.gameObject.SetActive(true);
        currentRoom.transform.position = Vector3.zero;
    }
}
