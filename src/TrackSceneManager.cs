/*
 * Runs the race state machine WAIT, ONMARK, GO, FINISH. Start shows the controls bubble after a
 * delay and schedules SetOnMark after TimeToWait seconds; SetOnMark starts a coroutine that lowers
 * TimeToWait by one every second without end. When it reaches 0 during ONMARK, TimeToWait is set
 * to RaceTimer and StopRace is scheduled RaceTimer seconds later, and the equality check then
 * switches to GO. FINISH can also be set from outside, as TrackEndController does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TrackSceneManager : MonoBehaviour
{
    public GameObject Coach;
    public GameObject SpeechBubble;

    public int TimeToWait = 3;
    public float TimeToWaitToShowControls = 1f;
    public int RaceTimer;

    public GameObject FinishBanner;


    public enum TrackSceneState
    {
        WAIT = 0,
        ONMARK = 1,
        GO = 2,
        FINISH = 3
    }

    public TrackSceneState CURRENTSTATE;
    bool bannerRemovalScheduled;

    // Start is called before the first frame update
    void Start()
    {
        SpeechBubble.GetComponent<SpriteRenderer>().enabled = false;
        Invoke("ShowControls", TimeToWaitToShowControls);
        // Restores normal time, since Invoke and WaitForSeconds both run on scaled time.
        Time.timeScale = 1;
        Invoke("SetOnMark", TimeToWait);
    }

    void ShowControls() 
    {
        SpeechBubble.GetComponent<SpriteRenderer>().enabled = true; 

    }

    // Update is called once per frame
    void Update()
    {
        // With TimeToWait 3: SetOnMark runs at 3 s, the countdown reaches 0 at 6 s, then
        // TimeToWait becomes RaceTimer and GO starts in that same frame.
        if (TimeToWait == 0 && CURRENTSTATE == TrackSceneManager.TrackSceneState.ONMARK) {
            TimeToWait = RaceTimer;
            Invoke("StopRace", RaceTimer);
        }
        // True on every frame until LoseTime next decrements TimeToWait, so HideBubble can be
        // invoked several times.
        if (TimeToWait == RaceTimer) {
            CURRENTSTATE = TrackSceneManager.TrackSceneState.GO;
            Invoke("HideBubble", 1.5f);
        }
        // Schedules RemoveBanner once on FINISH.
        if (CURRENTSTATE == TrackSceneState.FINISH && !bannerRemovalScheduled) {
            Invoke("RemoveBanner", .75f);
            bannerRemovalScheduled = true;
        }
    }


    public void RemoveBanner () {
        FinishBanner.SetActive (false);
    }

    public void SetOnMark()
    {
        CURRENTSTATE = TrackSceneManager.TrackSceneState.ONMARK;
        Coach.GetComponent<Animator>().SetTrigger("OnMark");
        // Started by name string, so it also runs on through GO and FINISH.
        StartCoroutine("LoseTime");
    }

    private void HideBubble()
    {
        SpeechBubble.GetComponent<SpriteRenderer>().enabled = false;
    }

    void StopRace()
    {
        // Leaves FINISH as it is if the player already crossed the line.
        if (CURRENTSTATE != TrackSceneManager.TrackSceneState.FINISH)
        {
            CURRENTSTATE = TrackSceneManager.TrackSceneState.FINISH;
        }
    }

    IEnumerator LoseTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            // Keeps counting below zero after the race starts.
            TimeToWait--;
        }
    }
}
