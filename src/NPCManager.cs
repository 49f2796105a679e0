/*
 * Each FixedUpdate forwards the track scene's state to all NPC runners: ONMARK sends them the
 * on-mark trigger and GO sends the run trigger; StopRace puts them all back to idle.
 */
using UnityEngine;

public class NPCManager : MonoBehaviour
{
    public TrackSceneManager trackSceneManager;
    public NPCScript[] npcs;

    // Start is called before the first frame update
    void Start()
    {
    }

    void FixedUpdate()
    {
        // Triggers are set again on every physics step while the state holds, not only on the
        // transition.
        if (trackSceneManager.CURRENTSTATE == TrackSceneManager.TrackSceneState.GO)
        {
            StartRace ();
        }
        else if (trackSceneManager.CURRENTSTATE == TrackSceneManager.TrackSceneState.ONMARK)
        {
            SetOnMark ();
        }
        else if (trackSceneManager.CURRENTSTATE == TrackSceneManager.TrackSceneState.WAIT)
        {
        }
    }

    public void SetOnMark () {
        foreach (var NPC in npcs)
            NPC.EnterNPCOnMark ();
    }

    public void StartRace () {
        foreach (var NPC in npcs)
            NPC.EnterNPCRun ();
    }

    public void StopRace () {
        foreach (var NPC in npcs)
            NPC.ExitNPCRun ();
    }
}
