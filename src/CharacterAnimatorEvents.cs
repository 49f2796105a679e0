/*
 * Animation-event target that shows the intro interact bubble and tells its animator whether this
 * character is the female one.
 */
using UnityEngine;

public class CharacterAnimatorEvents : MonoBehaviour
{
    public bool isFemaleCharacter;
    public Animator introBubblePrompyAnimator;

    public void OnCharacterSelected()
    {
        introBubblePrompyAnimator.SetBool("ShowInteractBubble", true);
        introBubblePrompyAnimator.SetBool("IsFemaleSelected", isFemaleCharacter);
    }
}
