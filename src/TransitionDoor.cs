using UnityEngine;

public class TransitionDoor : MonoBehaviour, IInteractable
{
    /// <summary>
    /// The destination's position sets the arrival x or y, depending on direction.
    /// </summary>
    public TransitionDoor destination;
    // PROGRAMMERS NOTE: Adding a door offset variable to apply to where the player should be when
    // taking the door and where they exit into the next room.
    public Vector3 exitOffset;

    public RoomTransition roomTransitionManager;
    public RoomLayout.Direction direction;

    public bool Interact(Interactor interactor)
    {
        // None to do here
        return true;
    }

    /// <summary>
    /// Entering range alone starts the transition. Repeats are ignored while one is running.
    /// </summary>
    public bool OnInRange(Interactor interactor)
    {
        // Request the transition be started
        roomTransitionManager.StartTransition(this);
        return true;
    }

    public bool OnLeftRange(Interactor interactor)
    {
        // None to do here
        return true;
    }
}
