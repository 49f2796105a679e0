/*
 * Holds the single item the player carries in the boss level and shows it as a sprite beside the
 * player, flipped to the side the player faces. Presenting to the boss moves BossRoundManagerVA to
 * the next round only when the held item matches the current round, and then plays a Dissolve
 * animation. Any other item, or no item, makes the boss repeat the orders. StartNewRound hides the
 * item display and, after the first round, asks the boss manager to start the next round.
 */
using UnityEngine;

public class PlayerInventoryVA : MonoBehaviour
{
    public BossRoundManagerVA bossRoundManager;
    public Sprite SignatureUI;
    public Sprite StampUI;
    public Sprite FolderUI;
    public Sprite FormUI;
    private SpriteRenderer itemDisplaySR;

    public InventoryItem heldInventoryItem = InventoryItem.None;

    public PlayerController playerController;
    /// <summary>
    /// Direction seen on the last FixedUpdate; the display is repositioned only when the facing
    /// changes.
    /// </summary>
    public PlayerController.PlayerDirection pastPlayerDirection;

    public enum InventoryItem
    {
        None = 0,
        Signature = 1,
        Stamp = 2,
        Folder = 3,
    }

    // Start is called before the first frame update
    void Start()
    {
        // This must be set before StartNewRound runs, because the show and hide methods use its
        // Animator.
        itemDisplaySR = GetComponent<SpriteRenderer>();
        StartNewRound();
    }

    private void FixedUpdate()
    {
        PlayerController.PlayerDirection playerNewDirection = playerController.GetCurrentPlayerDirection();
        if (pastPlayerDirection != playerNewDirection)
        {
            // Uses the absolute x offset so that only the sign flips: local x 0.4 becomes −0.4
            // when facing Left and 0.4 otherwise.
            float xPos = playerController.GetCurrentPlayerDirection() == PlayerController.PlayerDirection.Left ?
                -Mathf.Abs(transform.localPosition.x) :
                Mathf.Abs(transform.localPosition.x);
            transform.localPosition = new Vector3(xPos, transform.localPosition.y, transform.localPosition.z);
            pastPlayerDirection = playerNewDirection;
        }
    }

    public void SetPlayerInventory(InventoryItem newInventoryItem)
    {
        heldInventoryItem = newInventoryItem;
        // None leaves the current sprite unchanged.
        switch (heldInventoryItem)
        {
            case InventoryItem.Signature:
                itemDisplaySR.sprite = SignatureUI;
                break;
            case InventoryItem.Stamp:
                itemDisplaySR.sprite = StampUI;
                break;
            case InventoryItem.Folder:
                itemDisplaySR.sprite = FolderUI;
                break;
        }
        ShowCircleContainer();
    }

    public void PresentToBoss()
    {
        switch (heldInventoryItem)
        {
            case InventoryItem.Signature:
                TryProgressRound(BossRoundManagerVA.CurrentRound.Signature, BossRoundManagerVA.CurrentRound.Stamp);
                break;
            case InventoryItem.Stamp:
                TryProgressRound(BossRoundManagerVA.CurrentRound.Stamp, BossRoundManagerVA.CurrentRound.Folder);
                break;
            case InventoryItem.Folder:
                TryProgressRound(BossRoundManagerVA.CurrentRound.Folder, BossRoundManagerVA.CurrentRound.Done);
                break;
            default:
                bossRoundManager.RepeatOrders();
                break;
        }
    }

    private void TryProgressRound(BossRoundManagerVA.CurrentRound round, BossRoundManagerVA.CurrentRound nextRound)
    {
        if (bossRoundManager.theCurrentRound == round)
        {
            // The player stays frozen here; BossRoundManagerVA gives movement back in
            // HideInstructions.
            playerController.SetControlsEnabled(false);
            itemDisplaySR.GetComponent<Animator>().SetTrigger("Dissolve");
            // The round moves forward at once, before the dissolve plays out.
            bossRoundManager.theCurrentRound = nextRound;
        }
        else
        {
            bossRoundManager.RepeatOrders();
        }
    }

    public void ResetInventoryItem()
    {
        itemDisplaySR.sprite = FormUI;
        heldInventoryItem = InventoryItem.None;
    }

    // Triggered by Animation
    public void StartNewRound()
    {
        HideCircleContainer();
        // BossRoundManagerVA.Start already starts the Signature round, so only the later rounds
        // are started from here.
        if (this.bossRoundManager.theCurrentRound != BossRoundManagerVA.CurrentRound.Signature)
        {
            this.bossRoundManager.StartNewRound();
        }
    }

    public void ShowCircleContainer()
    {
        itemDisplaySR.GetComponent<Animator>().SetBool("Hidden", false);
    }

    public void HideCircleContainer()
    {
        itemDisplaySR.GetComponent<Animator>().SetBool("Hidden", true);
    }
}
