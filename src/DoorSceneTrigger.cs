using UnityEngine;

/// <summary>
/// A door that fades to nextScene when the player walks into it, with the controls locked.
/// </summary>
public class DoorSceneTrigger : MonoBehaviour, IInteractable
{
    public FadeSceneManager fadeSceneManager;
    public DischargedGameScenes.SceneName nextScene;

    public void TriggerSceneTransition()
    {
        StartCoroutine(fadeSceneManager.TransitionSceneOut(nextScene, false));
    }

    public bool Interact(Interactor interactor)
    {
        return true;
    }

    public bool OnInRange(Interactor interactor)
    {
        interactor.GetComponent<PlayerController>().SetControlsEnabled(false);
        TriggerSceneTransition();
        return true;
    }

    public bool OnLeftRange(Interactor interactor)
    {
        return true;
    }
}
