/*
 * Public hooks for the right recruiter: start the left recruiter's animation, switch between the
 * main camera and the zoom camera by toggling their GameObjects, and pass the audio cue on to
 * RecruiterCutsceneManager.
 */
using UnityEngine;

public class RightRecruiter : MonoBehaviour
{
    public RecruiterCutsceneManager recruiterCutsceneManager;
    public Animator leftRecuiterAnimator;
    public GameObject mainCamera;
    public GameObject zoomRCamera;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void PlayLRecruiter()
    {
        leftRecuiterAnimator.SetTrigger ("startL_anim");
    }

    public void ZoomRecruiterR() 
    {
        // Main camera goes off before the zoom camera comes on; after either toggle method exactly
        // one of the two is active.
        mainCamera.SetActive (false);
        zoomRCamera.SetActive (true);
    }
  
    public void MainCameraActive ()
    {
        mainCamera.SetActive (true);
        zoomRCamera.SetActive (false);
    }

    public void PlayRecruiterAudio ()
    {
        recruiterCutsceneManager.PlayRecruiterAudio ();
    }
}
