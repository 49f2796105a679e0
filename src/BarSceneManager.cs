/*
 * Sets up the bar scene from the player's progress in GameManager. On a first visit the player is
 * simply placed at the entrance. Returning from the drinking game, the player is frozen at the
 * exit spot facing left, a friend matching the chosen character is spawned and passes out, and if
 * the game was lost the player passes out too, after which the exit door transition fires
 * following a delay. Any other arrival after the drinking game has been played calls LoadGameScene
 * on the LoadScene component at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BarSceneManager : MonoBehaviour
{
    public DoorSceneTrigger barExitDoor;
    public PlayerController playerController;
    public GameObject femaleFriendPrefab;
    public GameObject maleFriendPrefab;
    public Transform friendParent;
    public Transform enterBarPosition;
    public Transform exitDrinkingGamePosition;
    public float postPlayerPassOutDelay = 1.0f;

    /// <summary>
    /// Both private components are fetched from this GameObject in Start.
    /// </summary>
    private FadeSceneManager fadeSceneManager;
    private LoadScene drinkingGameLoadScene;

    // Start is called before the first frame update
    void Start()
    {
        fadeSceneManager = GetComponent<FadeSceneManager>();
        drinkingGameLoadScene = GetComponent<LoadScene>();
        if (GameManager.Instance.HasPlayedDrinkingGame)
        {
            if (GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.DrinkingGame)
            {
                playerController.SetControlsEnabled(false);
                playerController.transform.position = exitDrinkingGamePosition.position;
                playerController.SetDirection(PlayerController.PlayerDirection.Left);
                playerController.SetMoving(false);
                // The friend's pass-out animation event later reaches OnBarFriendPassedOut, which
                // gives back control only when the game was won.
                SpawnFriend().PassOut();
                if (!GameManager.Instance.HasBeatDrinkingGame)
                {
                    // Subscribed before PassOut is called so the player's pass-out callback
                    // reaches OnPlayerPassedOut.
                    playerController.onPassedOut += OnPlayerPassedOut;
                    playerController.PassOut();
                }
            }
            else
            {
                drinkingGameLoadScene.LoadGameScene();
            }
        }
        else
        {
            playerController.transform.position = enterBarPosition.position;
        }
    }

    /// <summary>
    /// Any selection other than Male or Female leaves friend null.
    /// </summary>
    public BarFriendScript SpawnFriend()
    {
        BarFriendScript friend = null;
        switch (GameManager.Instance.playerCharacterSelection)
        {
            case GameManager.PlayerCharacterSelection.Male:
                friend = Instantiate(maleFriendPrefab, friendParent, false).GetComponent<BarFriendScript>();
                break;
            case GameManager.PlayerCharacterSelection.Female:
                friend = Instantiate(femaleFriendPrefab, friendParent, false).GetComponent<BarFriendScript>();
                break;
        }

        // Assigned before the friend's Start runs, which passes the manager on to its speech
        // bubble's LoadScene.
        friend.fadeSceneManager = fadeSceneManager;
        // Wires the friend's animation-driven pass-out back to this manager.
        friend.onPassedOut += OnBarFriendPassedOut;

        return friend;
    }

    public void OnBarFriendPassedOut()
    {
        if (GameManager.Instance.HasBeatDrinkingGame)
        {
            playerController.SetControlsEnabled(true);
        }
    }

    public void OnPlayerPassedOut()
    {
        StartCoroutine(TriggerNextScene());
    }

    public IEnumerator TriggerNextScene()
    {
        // Waits postPlayerPassOutDelay scaled seconds, 1 by default, so the player's pass-out is
        // visible before the door transition.
        yield return new WaitForSeconds(postPlayerPassOutDelay);
        barExitDoor.TriggerSceneTransition();
    }
}
