/*
 * Cop NPC that reacts when the player comes near. Once the drinking game and VA level are beaten
 * and the university and arcade have been played, it freezes the player and starts a fade-out
 * animation; CopLeft then restores control and switches on the frogger level.
 */
using UnityEngine;

public class CopManager : MonoBehaviour, IInteractable
{

    public StreetSceneController streetSceneController;
    public PlayerController playerController;

    public bool Interact(Interactor interactor)
    {
        return true;
    }
    public void CopLeft() {
        playerController.SetControlsEnabled(true);
        streetSceneController.ActivateFrogger();
    }
    public bool OnInRange (Interactor interactor){
        // All four progress flags must be true; any single false one only plays the reaction.
        if (GameManager.Instance.HasBeatDrinkingGame == true && GameManager.Instance.HasBeatVALevel == true && GameManager.Instance.HasPlayedUniversity == true && GameManager.Instance.HasPlayedArcade == true)
        {
            playerController.SetControlsEnabled(false);
            GetComponent<Animator>().SetBool("ShouldReact", false);
            GetComponent<Animator>().SetTrigger("FadeoutTrigger");
        }
        else
        {
            // The reaction flag is cleared again in OnLeftRange.
            GetComponent<Animator>().SetBool("ShouldReact", true);
        }
        return true;
    }

    public bool OnLeftRange(Interactor interactor)
    {
        GetComponent<Animator>().SetBool("ShouldReact", false);
        return true;
    }
}
