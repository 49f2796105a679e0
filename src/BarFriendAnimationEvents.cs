/*
 * Forwards an animation event to the linked BarFriendScript's FriendPassedOut handler.
 */
using UnityEngine;

public class BarFriendAnimationEvents : MonoBehaviour
{
    public BarFriendScript barFriendScript;

    public void FriendPassedOut()
    {
        barFriendScript.FriendPassedOut();
    }
}
