/// <summary>
/// Something the player's Interactor reaches: it is told when the player comes in range, leaves it,
/// and presses interact while in range.
/// </summary>
public interface IInteractable
{
    bool Interact(Interactor interactor);
    bool OnInRange(Interactor interactor);
    bool OnLeftRange(Interactor interactor);
}
