/*
 * Drives a bar character. When the player comes in range, it freezes the player's controls and
 * starts drinking and talking animations. SendVetHome gives control back, hides the character,
 * records it in GameManager and spawns a friend. Start reads that same GameManager flag, so the
 * character stays hidden on later loads of the scene.
 */
using UnityEngine;

public class BarVetController : MonoBehaviour, IInteractable
{
    public BarSceneManager barSceneManager;
    public PlayerController playerController;
    public Animator vetSpeechAnimator;
    Animator vetAnimator;

    void Start()
    {
        vetAnimator = GetComponent<Animator>();
        if (GameManager.Instance.BarVetWentHome)
            gameObject.SetActive(false);
    }

    public void PlayVetSpeechBubble()
    {
        vetSpeechAnimator.SetTrigger("startVetIcons");
    }

    public void SendVetHome()
    {
        playerController.ToggleDrinking(false);
        playerController.SetControlsEnabled(true);
        gameObject.SetActive(false);
        GameManager.Instance.BarVetWentHome = true;
        barSceneManager.SpawnFriend();
    }

    public bool Interact(Interactor interactor)
    {
        return true;
    }

    public bool OnInRange(Interactor interactor)
    {
        playerController.SetControlsEnabled(false);
        playerController.ToggleDrinking(true);
        vetSpeechAnimator.SetBool("isTalking", true);
        vetAnimator.SetBool("isDrinking", true);
        return true;
    }

    public bool OnLeftRange(Interactor interactor)
    {
        vetAnimator.SetBool("isDrinking", false);
        vetSpeechAnimator.SetBool("isTalking", false);
        // Clears the icon trigger if it was never used, so a trigger set during this visit does
        // not fire on the next one.
        vetSpeechAnimator.ResetTrigger("startVetIcons");
        return true;
    }
}
