/*
 * Exit trigger. When the player comes in range, their controls are disabled and FadeSceneManager
 * fades out to nextScene; controls are not restored here.
 */
using UnityEngine;

public class VAExit : MonoBehaviour, IInteractable
{
    public PlayerController playerController;
    public DischargedGameScenes.SceneName nextScene;

    public FadeSceneManager fadeSceneManager;

    public bool Interact(Interactor interactor)
    {
        return true;
    }

    public bool OnInRange(Interactor interactor)
    {
        playerController.SetControlsEnabled(false);
        StartCoroutine(fadeSceneManager.TransitionSceneOut(nextScene, false));
        return true;
    }

    public bool OnLeftRange(Interactor interactor)
    {
        return true;
    }
}
