/*
 * Runs the player's side of a drinking minigame. A coroutine rotates the held bottle from
 * startAngle toward targetAngle, and each Interact press pushes the progress back, by more when
 * presses come quickly. When the bottle reaches the mouth, TakeDrink ends the round in
 * DrinkingGameSceneManager, plays the drink animations, lowers the arm and puts a bottle on the
 * table. If the game is still on, it then starts the next round. The scene manager polls
 * ArmInWinRange to detect a win and then calls PlayerWin, which lowers the arm from wherever it
 * is.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

public class DrinkingGamePlayerController : MonoBehaviour
{
    /// <summary>
    /// Progress below this fraction counts as the win range; with 0.5 that is the lower half of the
    /// lift.
    /// </summary>
    public float winThreshold = .5f;
    public float startAngle;
    public float targetAngle;
    public float drinkRotationSpeed = .5f;
    public float timeTriggerHeadDown = 1;
    public float timeTriggerArmMotionDown = .75f;
    public float timeTriggerGetNewDrink = 3;

    public DrinkingGameSceneManager drinkingGameSceneManager;

    public Animator heldBottleAnimator;
    public Transform heldBottleTransform;
    Animator playerAnimator;

    /// <summary>
    /// Starting at 1 makes an early press push back very little: the multiplier is 1 − 0.95 = 0.05.
    /// </summary>
    float timeSinceLastInteract = 1;
    float armRotationProgress;
    bool controlsEnabled;
    bool armInWinThreshold;
    Coroutine armMovementCoroutine;

    private void Awake()
    {
        playerAnimator = GetComponent<Animator>();
        GameManager.PlayerCharacterSelection selectedCharacter = GameManager.Instance.playerCharacterSelection;
        switch(selectedCharacter)
        {
            default:
            case GameManager.PlayerCharacterSelection.Female:
                playerAnimator.SetBool("IsFemalePlayer", true);
                break;
            case GameManager.PlayerCharacterSelection.Male:
                playerAnimator.SetBool("IsFemalePlayer", false);
                break;
        }
        controlsEnabled = true;
        drinkingGameSceneManager.StartRound();
        // The handle is kept so PlayerWin can stop the lift.
        armMovementCoroutine = StartCoroutine(RotateArm(true));
    }

    public bool ArmInWinRange()
    {
        return armInWinThreshold;
    }

    private IEnumerator RotateArm(bool toMouth, float initialProgress = 0)
    {
        timeSinceLastInteract = 1;
        armRotationProgress = initialProgress;
        while (armRotationProgress < 1)
        {
            // This is sampled before the increment, so the flag reflects last frame's progress.
            armInWinThreshold = armRotationProgress < winThreshold;
            // At a speed of 0.5, an unhindered lift takes about 2 seconds.
            armRotationProgress += Time.deltaTime * drinkRotationSpeed;
            timeSinceLastInteract += Time.deltaTime;

            if (toMouth)
                heldBottleTransform.rotation = Quaternion.Slerp(Quaternion.Euler(0, 0, startAngle), Quaternion.Euler(0, 0, targetAngle), armRotationProgress);
            else
                heldBottleTransform.rotation = Quaternion.Slerp(Quaternion.Euler(0, 0, targetAngle), Quaternion.Euler(0, 0, startAngle), armRotationProgress);
            yield return null;
        }

        if (toMouth)
        {
            heldBottleTransform.rotation = Quaternion.Euler(0, 0, targetAngle);
            StartCoroutine(TakeDrink());
        }
        else
            heldBottleTransform.rotation = Quaternion.Euler(0, 0, startAngle);
        yield return null;
    }

    public void Interact(InputAction.CallbackContext context)
    {
        if (context.performed && controlsEnabled)
        {
            // Quick presses push back more. Pressing 0.1 s after the last press gives 0.9 × 0.1 =
            // 0.09 of progress, while a 1 s gap gives only 0.005. Progress is clamped at 0.
            float rotationMultiplier = 1 - Math.Min(timeSinceLastInteract, 0.95f);
            armRotationProgress = Math.Max(0, armRotationProgress - (0.1f * rotationMultiplier));
            timeSinceLastInteract = 0;
        }
    }

    public IEnumerator PlayerWin()
    {
        controlsEnabled = false;
        if (armMovementCoroutine != null)
            StopCoroutine(armMovementCoroutine);
        // Starting the lowering at 1 − p reproduces the current angle, because the lowering slerps
        // from target to start, the reverse of the lift.
        yield return RotateArm(false, 1 - armRotationProgress);
        yield return null;
    }

    private IEnumerator TakeDrink()
    {
        drinkingGameSceneManager.EndRound();
        controlsEnabled = false;
        playerAnimator.SetTrigger("Drink");
        yield return new WaitForSeconds(0.25f);
        heldBottleAnimator.SetTrigger("DrinkBottle");
        yield return new WaitForSeconds(timeTriggerHeadDown);
        playerAnimator.SetTrigger("HeadDown");
        // Yielding the IEnumerator runs it as a nested coroutine, so the wait below begins only
        // after the arm is fully lowered.
        yield return RotateArm(false);

        yield return new WaitForSeconds(timeTriggerGetNewDrink);
        playerAnimator.SetTrigger("BackToIdle");
        drinkingGameSceneManager.PutDrinkOnTable();
        // If the game has ended, through a win or a full table, no new round is started.
        if (drinkingGameSceneManager.DrinkingGameInProgress())
        {
            heldBottleAnimator.SetTrigger("ResetBottle");
            controlsEnabled = true;
            drinkingGameSceneManager.StartRound();
            armMovementCoroutine = StartCoroutine(RotateArm(true));
        }
        yield return null;
    }
}
