/*
 * Drives a friend character in the bar: its body animators play a shared pass-out state, its
 * speech animator shows chat icons, and a pass-out animation event raises the onPassedOut callback
 * for whoever subscribed. When an interactor comes in range after the vet has gone home and before
 * the drinking game has been played, the friend starts talking and the player's controls are
 * switched off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BarFriendScript : MonoBehaviour, IInteractable
{
    public delegate void OnPassedOut();

    public FadeSceneManager fadeSceneManager;
    public Animator speechAnimator;
    public Animator[] bodyAnimators;
    public OnPassedOut onPassedOut;

    private void Start()
    {
        // Start runs after BarSceneManager.SpawnFriend has assigned fadeSceneManager, so the
        // LoadScene on the speech object receives the bar scene's fade manager.
        speechAnimator.GetComponent<LoadScene>().fadeSceneManager = fadeSceneManager;
    }

    public void PassOut()
    {
        SetBoolAnimators("FriendPassedOut", true);
    }

    public void SetBoolAnimators(string attName, bool value)
    {
        foreach (Animator anim in bodyAnimators)
        {
            anim.SetBool(attName, value);
        }
    }

    /// <summary>
    /// With shouldSet false the trigger is reset on every body animator instead of set, clearing a
    /// pending trigger.
    /// </summary>
    public void SetTriggerAnimators(string attName, bool shouldSet)
    {
        foreach (Animator anim in bodyAnimators)
        {
            if (shouldSet)
            {
                anim.SetTrigger(attName);
            }
            else
            {
                anim.ResetTrigger(attName);
            }
        }
    }

    public void FriendPassedOut()
    {
        // Does nothing if no handler has subscribed to onPassedOut.
        onPassedOut?.Invoke();        
    }

    public void PlayFriendSpeechBubble()
    {
        // Only reacts in the bar scene: before the drinking game it starts the speech icons,
        // afterwards it schedules PassOut by method name three seconds later.
        if (SceneManager.GetActiveScene().name == "05-Bar")
        {
            if (!GameManager.Instance.HasPlayedDrinkingGame)
            {
                speechAnimator.SetTrigger("StartFriendIcons");
            }
            else
            {
                Invoke("PassOut", 3f);
            }
        }
    }

    public bool Interact(Interactor interactor)
    {
        return true;
    }

    public bool OnInRange(Interactor interactor)
    {
        if (GameManager.Instance.BarVetWentHome && !GameManager.Instance.HasPlayedDrinkingGame)
        {
            PlayFriendSpeechBubble();
            // Controls are disabled here and nothing in this class turns them back on.
            interactor.GetComponent<PlayerController>().SetControlsEnabled(false);
        }
        return true;
    }

    public bool OnLeftRange(Interactor interactor)
    {
        return true;
    }
}
