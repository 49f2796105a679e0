/*
 * Boss interaction target. Interacting makes the interactor's PlayerInventoryVA present its held
 * item to the boss.
 */
using UnityEngine;

public class BossVA : MonoBehaviour, IInteractable
{
    public bool Interact(Interactor interactor)
    {
        interactor.GetComponentInChildren<PlayerInventoryVA>().PresentToBoss();
        return true;
    }

    public bool OnInRange(Interactor interactor)
    {
        return true;
    }

    public bool OnLeftRange(Interactor interactor)
    {
        return true;
    }
}
