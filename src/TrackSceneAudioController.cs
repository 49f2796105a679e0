/*
 * Plays sounds on track state changes by comparing the scene state with the value seen on the last
 * frame: a whistle on ONMARK, race music and cheering on GO, and on FINISH the music stops and the
 * crowd plays with a fade-out coroutine running on it.
 */
using UnityEngine;

public class TrackSceneAudioController : MonoBehaviour 
{
    public TrackSceneManager trackSceneManager;

    public AudioSource raceMusicSource;
    public AudioSource cheerSource;
    public AudioSource crowdSource;
    public AudioSource whistleSource;

    /// <summary>
    /// Starts as WAIT (0), so the scene's initial WAIT plays nothing and the first change seen is
    /// to ONMARK.
    /// </summary>
    private TrackSceneManager.TrackSceneState pastState;

    // Update is called once per frame
    void Update()
    {
        if (trackSceneManager.CURRENTSTATE != pastState) //checks if statemachine has changed
        {
            switch (trackSceneManager.CURRENTSTATE)
            {
                case TrackSceneManager.TrackSceneState.ONMARK:
                    whistleSource.Play();
                    break;
                case TrackSceneManager.TrackSceneState.GO:
                    raceMusicSource.Play();
                    cheerSource.Play();
                    break;
                case TrackSceneManager.TrackSceneState.FINISH:
                    raceMusicSource.Stop();
                    // The fade coroutine starts before Play on the same source; what 75 controls
                    // is up to AudioController.FadeOut.
                    StartCoroutine(AudioController.FadeOut(crowdSource, 75f));
                    crowdSource.Play();
                    break;
            }

            // Updated after the switch so each change is handled in exactly one frame.
            pastState = trackSceneManager.CURRENTSTATE;
        }
    }
}
