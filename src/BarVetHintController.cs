/*
 * Shows the player's invitation hint bubble after a delay and hides it while the player is in
 * range of this object. A single coroutine handle keeps at most one delayed show pending: entering
 * range cancels it, and leaving range restarts the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BarVetHintController : MonoBehaviour, IInteractable
{
    public PlayerController playerController;
    public float timeToWaitToShowPlayerHint;
    /// <summary>
    /// Stays non-null after the delay has finished and the bubble is shown, until OnInRange clears
    /// it; OnLeftRange only restarts the countdown when it is null.
    /// </summary>
    Coroutine hintCoroutine;

    private void Start()
    {
        hintCoroutine = StartCoroutine(ShowHintAfterDelay());
    }

    public bool Interact(Interactor interactor)
    {
        return true;
    }

    public bool OnInRange(Interactor interactor)
    {
        if (hintCoroutine != null)
        {
            StopCoroutine(hintCoroutine);
            hintCoroutine = null;
        }
        TogglePlayerHint(false);
        return true;
    }

    public bool OnLeftRange(Interactor interactor)
    {
        // StartCoroutine cannot run on an inactive GameObject, so the restart is skipped if this
        // object was deactivated.
        if (hintCoroutine == null && gameObject.activeInHierarchy)
            hintCoroutine = StartCoroutine(ShowHintAfterDelay());
        return true;
    }

    IEnumerator ShowHintAfterDelay()
    {
        yield return new WaitForSeconds(timeToWaitToShowPlayerHint);
        TogglePlayerHint(true);
    }

    private void TogglePlayerHint(bool showHint)
    {
        // Finds the bubble again on every toggle by matching the hint type among the player's
        // child HintBubbleController components.
        HintBubbleController playerInvitationBubble = playerController.GetComponentsInChildren<HintBubbleController>().First(
            b => b.hintType == HintBubbleController.HintType.InvitationBubble);
        if (playerInvitationBubble != null)
        {
            if (showHint)
                playerInvitationBubble.ShowBubble();
            else
                playerInvitationBubble.HideBubble();
        }
    }
}
