/*
 * AI runner on the track. Awake clears leftover triggers and picks the NPC look that matches the
 * player's chosen gender; Start fixes a random speed for the race; Update moves the runner right
 * at that speed during GO and FINISH while its animator reports running.
 */
using UnityEngine;

public class NPCScript : MonoBehaviour
{
    public TrackSceneManager trackSceneManager;

    public float minSpeed = 2.25f;
    public float maxSpeed = 3f;
    float moveSpeed;

    Animator anim;

    void Awake ()
    {
        anim = GetComponent<Animator>();
        anim.ResetTrigger ("OnMark");
        anim.ResetTrigger ("IsRunning");

        // Any other selection value leaves IsFemaleNPC at the animator's default.
        switch (GameManager.Instance.playerCharacterSelection)
        {
            case GameManager.PlayerCharacterSelection.Male:
                anim.SetBool("IsFemaleNPC", false);
                break;
            case GameManager.PlayerCharacterSelection.Female:
                anim.SetBool("IsFemaleNPC", true);
                break;
        }
    }

    // Start is called before the first frame update
    void Start ()
    {
        // Random.Range with floats includes both ends, so speed lies in 2.25 to 3 by default and
        // stays fixed for the race.
        moveSpeed = Random.Range(minSpeed, maxSpeed);
    }

    // Update is called once per frame
    void Update()
    {
        // Movement continues through FINISH so runners carry on past the line, but only while the
        // animator's IsRunning parameter reads true.
        if (trackSceneManager.CURRENTSTATE == TrackSceneManager.TrackSceneState.GO || trackSceneManager.CURRENTSTATE == TrackSceneManager.TrackSceneState.FINISH) {
            if (anim.GetBool("IsRunning"))
                this.transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
        }
    }

    public void EnterNPCOnMark() {
        // On Mark Animation
        anim.SetTrigger("OnMark");
    }

    public void EnterNPCRun () {
        // Run after Go
        anim.SetTrigger ("IsRunning");
    }

    public void ExitNPCRun () {
        // Idle after Finish
        anim.SetBool ("IsIdle", true);
        // Clearing both triggers keeps a still-pending OnMark or IsRunning from firing after the
        // finish.
        anim.ResetTrigger ("OnMark");
        anim.ResetTrigger ("IsRunning");
    }
}
