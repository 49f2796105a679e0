using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// On the player: tells the interactables of each trigger it enters or leaves, and passes the
/// interact press to those in range.
/// </summary>
public class Interactor : MonoBehaviour
{
    List<IInteractable> interactablesInRange = new List<IInteractable>();

    private void OnTriggerEnter2D(Collider2D collision)
    {
        foreach (IInteractable interactable in collision.GetComponents<IInteractable>())
        {
            interactablesInRange.Add(interactable);
            interactable.OnInRange(this);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        foreach (IInteractable interactable in collision.GetComponents<IInteractable>())
        {
            interactablesInRange.Remove(interactable);
            interactable.OnLeftRange(this);
        }
    }

    public void Interact(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            foreach (IInteractable interactable in interactablesInRange.ToArray())
                interactable.Interact(this);
        }
    }
}
