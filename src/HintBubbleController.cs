using UnityEngine;

/// <summary>
/// A hint bubble over the player, shown and hidden by its sprite.
/// </summary>
public class HintBubbleController : MonoBehaviour
{
    public enum HintType
    {
        InvitationBubble
    }

    public HintType hintType;

    public void ShowBubble()
    {
        GetComponent<SpriteRenderer>().enabled = true;
    }

    public void HideBubble()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
