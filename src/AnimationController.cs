/*
 * Forwards each public call to BossRoundManagerVA; ShowInstructions runs as a coroutine owned by
 * this component, so it stops if this object is disabled.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    public BossRoundManagerVA BossScript;

    public void FinishedDisplayingOrders()
    {
        StartCoroutine(BossScript.ShowInstructions());
    }

    public void FinishedInstructions()
    {
        BossScript.HideInstructions();
    }

    public void HasAllItems()
    {
        BossScript.HasAllItems();
    }

    public void CloseCabinet()
    {
        BossScript.CloseCabinet();
    }
}
