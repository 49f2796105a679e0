using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Walks the player with the Move action while controls are enabled, and plays the player's
/// walking, drinking and pass-out animations.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public delegate void OnPassedOut();

    public enum PlayerDirection
    {
        Left,
        Right
    }

    public float moveSpeed = 6f;
    public OnPassedOut onPassedOut;

    Animator animator;
    Vector2 moveInput;
    bool controlsEnabled = true;
    PlayerDirection currentDirection = PlayerDirection.Right;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void FixedUpdate()
    {
        if (!controlsEnabled)
            return;
        if (moveInput.x != 0)
            SetDirection(moveInput.x < 0 ? PlayerDirection.Left : PlayerDirection.Right);
        SetMoving(moveInput.x != 0 || moveInput.y != 0);
        transform.Translate((Vector3)moveInput * moveSpeed * Time.deltaTime);
    }

    public void Move(InputAction.CallbackContext context)
    {
        moveInput = context.ReadValue<Vector2>();
    }

    /// <summary>
    /// Disabling also stops the walk where the player stands.
    /// </summary>
    public void SetControlsEnabled(bool enabled)
    {
        controlsEnabled = enabled;
        if (!enabled)
            SetMoving(false);
    }

    public void SetDirection(PlayerDirection direction)
    {
        currentDirection = direction;
        animator.SetBool("IsFacingLeft", direction == PlayerDirection.Left);
    }

    public PlayerDirection GetCurrentPlayerDirection()
    {
        return currentDirection;
    }

    public void SetMoving(bool isMoving)
    {
        animator.SetBool("IsMoving", isMoving);
    }

    public void PlayMoveAnimation()
    {
        SetMoving(true);
    }

    public void PlayIdleAnimation()
    {
        SetMoving(false);
    }

    public void ToggleDrinking(bool isDrinking)
    {
        animator.SetBool("IsDrinking", isDrinking);
    }

    public void PassOut()
    {
        animator.SetTrigger("PassOut");
    }

    /// <summary>
    /// Animation event at the end of the pass-out animation.
    /// </summary>
    public void PlayerPassedOut()
    {
        onPassedOut?.Invoke();
    }
}
