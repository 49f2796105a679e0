/*
 * Starts the recruiter cutscene by triggering the right recruiter and icon bubble animators, and
 * plays the recruiter audio with a fade through AudioFadeOut when asked; RightRecruiter forwards
 * that audio call. Start clears leftover triggers so nothing plays before StartCutscene.
 */
using UnityEngine;

public class RecruiterCutsceneManager : MonoBehaviour
{
    public Animator rightRecruiterAnimator;
    public Animator leftRecruiterAnimator;
    public Animator iconBubbleAnimator;

    private AudioSource source;
    private AudioFadeOut audioFadeOut;

    void Awake()
    {
        // Both components must sit on this GameObject; PlayRecruiterAudio uses them without
        // checks.
        source = GetComponent<AudioSource> ();
        audioFadeOut = GetComponent <AudioFadeOut> ();
    }

    // Start is called before the first frame update
    void Start()
    {
        rightRecruiterAnimator.ResetTrigger("startRecruiting");
        leftRecruiterAnimator.ResetTrigger("startL_anim");
        iconBubbleAnimator.ResetTrigger("startRecruiting");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartCutscene()
    {
        rightRecruiterAnimator.SetTrigger ("startRecruiting");
        iconBubbleAnimator.SetTrigger ("startRecruiting");
    }

    public void PlayRecruiterAudio ()
    {
        source.Play ();
        // The fade is started right after playback begins.
        audioFadeOut.FadeAudio();
    }

}
