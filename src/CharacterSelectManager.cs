/*
 * Runs the character-select screen. Horizontal input picks the next character; FixedUpdate plays
 * the selection animations whenever that choice differs from the selection stored in GameManager,
 * then stores it. A lock input fades out to nextScene. The first input of any kind forces one
 * animation pass even if the choice already matches the stored value, and locking is ignored until
 * that first input has arrived.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class CharacterSelectManager : MonoBehaviour
{

    public DischargedGameScenes.SceneName nextScene;
    public Animator malePlayerCharacter;
    public Animator femalePlayerCharacter;
    public Animator introBubblePrompyAnimator;
    public FadeSceneManager fadeSceneManager;

    /// <summary>
    /// Holds the enum's default value until ChoosePlayer first sets it.
    /// </summary>
    private GameManager.PlayerCharacterSelection nextSelectedCharacter;
    private bool playerHasInteracted;
    /// <summary>
    /// Set on the first input so FixedUpdate replays the selection even when nextSelectedCharacter
    /// equals the stored selection.
    /// </summary>
    private bool overrideGameManagerCheck;

    void Start()
    {
        playerHasInteracted = false;
        introBubblePrompyAnimator.SetBool("ShowInteractBubble", false);
    }

    void FixedUpdate()
    {
        if (overrideGameManagerCheck || GameManager.Instance.playerCharacterSelection != nextSelectedCharacter)
        {
            // The bubble is hidden every time the selection animation replays.
            introBubblePrompyAnimator.SetBool("ShowInteractBubble", false);
            overrideGameManagerCheck = false;

            switch (nextSelectedCharacter)
            {
                case GameManager.PlayerCharacterSelection.Male:
                    // The other character is sent back to idle only if it isn't already in its
                    // idle state, so an idle character gets no extra trigger.
                    if (!femalePlayerCharacter.GetCurrentAnimatorStateInfo(0).IsName("F_select_idle"))
                    {
                        femalePlayerCharacter.SetTrigger("idle");
                    }
                    malePlayerCharacter.SetTrigger("selectM");
                    break;
                case GameManager.PlayerCharacterSelection.Female:
                    if (!malePlayerCharacter.GetCurrentAnimatorStateInfo(0).IsName("M_selection_idle"))
                    {
                        malePlayerCharacter.SetTrigger("idle");
                    }
                    femalePlayerCharacter.SetTrigger("selectF");
                    break;
            }

            // Storing the choice here stops the block from running again until the choice changes.
            GameManager.Instance.playerCharacterSelection = nextSelectedCharacter;
        }
    }

    public void ChoosePlayer(InputAction.CallbackContext context)
    {
        var inputDirection = context.ReadValue<Vector2>();
        // Dead zone of 0.5: x = -0.8 picks Female, x = 0.8 picks Male, x = 0.3 keeps the previous
        // choice.
        if (inputDirection.x < -.5 || inputDirection.x > .5)
        {
            nextSelectedCharacter = inputDirection.x < 0 ? GameManager.PlayerCharacterSelection.Female : GameManager.PlayerCharacterSelection.Male;
        }

        // Any input event, even inside the dead zone, counts as the first interaction.
        if (!playerHasInteracted)
        {
            playerHasInteracted = true;
            overrideGameManagerCheck = true;
        }
    }

    public void LockPlayer(InputAction.CallbackContext context)
    {
        // Only the performed phase of the action starts the fade-out, and only after ChoosePlayer
        // has run at least once.
        if (context.performed && playerHasInteracted)
        {
            StartCoroutine(fadeSceneManager.TransitionSceneOut(nextScene, false));
        }
    }
}
