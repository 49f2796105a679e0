/*
 * Finish-line trigger: any interactor entering its range switches the track scene state to FINISH.
 */
using UnityEngine;

public class TrackEndController : MonoBehaviour, IInteractable
{
    public TrackSceneManager trackSceneManager;

    void Awake()
    {
     
    }

    public bool Interact(Interactor interactor)
    {
        return true;
    }

    public bool OnInRange (Interactor interactor){
        trackSceneManager.CURRENTSTATE = TrackSceneManager.TrackSceneState.FINISH;
        return true;
    }
    public bool OnLeftRange (Interactor interactor){
        return true;
    }
}
