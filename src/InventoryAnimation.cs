/*
 * Relays a StartNewRound call to PlayerInventoryVA.
 */
using UnityEngine;

public class InventoryAnimation : MonoBehaviour
{
    public PlayerInventoryVA Player;

    public void StartNewRound()
    {
        Player.StartNewRound();
    }
}
