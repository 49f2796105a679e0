/*
 * Player runner for the track race. Input counts only during GO: each press starts the run
 * animation and adds a rightward force that shrinks as the gap since the previous press grows, so
 * rapid tapping runs fastest. Update drives the animator from velocity and drops back from running
 * once the player slows. On reaching FINISH it stops the run once and, three seconds later, plays
 * the listening animation and starts the recruiter cutscene; ShowClipboard hands off to the
 * clipboard cutscene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;


public class TrackPlayerController : MonoBehaviour
{
    public TrackSceneManager trackSceneManager;
    public RecruiterCutsceneManager recruiterManager;
    public ClipboardCutsceneManager clipboardManager;

    Animator anim;
    Rigidbody2D rigid;
    bool isRunning;
    bool recruitersListenScheduled;

    float maxAnimationRunningSpeed = 1.5f;
    float maxMovementForce = 125f; 
    /// <summary>
    /// Starts high so the first press yields no force: 1 - min(100, 1) = 0.
    /// </summary>
    float timeSinceLastInteract = 100f;

    void Awake () 
    {
        anim = GetComponent<Animator>();
        rigid = GetComponent<Rigidbody2D>();

        switch (GameManager.Instance.playerCharacterSelection)
        {
            case GameManager.PlayerCharacterSelection.Male:
                anim.SetBool("IsPlayerFemale", false);
                break;
            case GameManager.PlayerCharacterSelection.Female:
                anim.SetBool("IsPlayerFemale", true);
                break;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        anim.SetBool("IsListening", false);
    }

    public void Interact(InputAction.CallbackContext context)
    {
        if (context.performed && trackSceneManager.CURRENTSTATE == TrackSceneManager.TrackSceneState.GO)
        {
            EnterRunAnimation();
            // Presses 0.2 s apart give magnitude 0.8, i.e. a force of 100; a gap of 1 s or more
            // gives 0.
            float magnitude = 1 - Math.Min(timeSinceLastInteract, 1);
            rigid.AddForce(transform.right * maxMovementForce * magnitude);
            timeSinceLastInteract = 0f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Idle
        if (trackSceneManager.CURRENTSTATE == TrackSceneManager.TrackSceneState.WAIT)
        {
            anim.SetBool("IsIdle", true);
        }
        // On Mark
        else if (trackSceneManager.CURRENTSTATE == TrackSceneManager.TrackSceneState.ONMARK)
        {
            // Called every frame during ONMARK, so the OnMark trigger is set again each frame
            // until GO.
            EnterOnMark();
        }
        // Step onto track
        else if (trackSceneManager.CURRENTSTATE == TrackSceneManager.TrackSceneState.GO) 
        {
            // Animation speed is capped at 1.5 even if the body moves faster.
            anim.SetFloat("PlayerSpeed", Math.Min(rigid.velocity.x, maxAnimationRunningSpeed));
            if (isRunning)
            {
                // Returns to idle only when slower than 0.25 and more than 0.1 s after the last
                // press, giving a fresh press time to take effect.
                if (rigid.velocity.x < .25 && timeSinceLastInteract > .1f) // Player has slowed down
                {
                    // Idle
                    ExitRunAnimation();
                }
                else // Player has sped up
                {
                    // The gap timer only advances while running; after ExitRunAnimation it stops,
                    // and the next press uses the gap measured up to that point.
                    timeSinceLastInteract += Time.deltaTime;
                }
            }
        }
        // Crossed the Finish Line
        else if (trackSceneManager.CURRENTSTATE == TrackSceneManager.TrackSceneState.FINISH && !recruitersListenScheduled)
        {
            // Runs once on FINISH, scheduling the listen call 3 s later.
            anim.SetFloat("PlayerSpeed", .24f);
            ExitRunAnimation();
            // Invoked by method name, so renaming RecruitersListenAnimation stops this call
            // without a compile error.
            Invoke("RecruitersListenAnimation", 3f);
            recruitersListenScheduled = true;
        }
    }

    void EnterOnMark()
    {
        anim.SetBool("IsIdle", false);
        anim.SetTrigger("OnMark");
    }

    void EnterRunAnimation()
    {
        // Guarded by isRunning so the trigger reset and bool set happen once per run start.
        if (!isRunning && trackSceneManager.CURRENTSTATE == TrackSceneManager.TrackSceneState.GO)
        {
            // Clears an OnMark trigger that may still be pending from the ONMARK frames.
            anim.ResetTrigger("OnMark");
            anim.SetBool("IsRunning", true);
            isRunning = true;
        }
    }

    void ExitRunAnimation()
    {
        isRunning = false;
        anim.SetBool("IsRunning", false);
    }

    public void ShowClipboard () {
        clipboardManager.StartCutscene ();
    }

    void RecruitersListenAnimation()
    {
        anim.SetBool("IsListening", true);
        recruiterManager.StartCutscene();
    }
}
