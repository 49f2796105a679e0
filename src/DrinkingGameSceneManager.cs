/*
 * Referees the drinking minigame. During a round it adds up, each frame, the time the player's arm
 * stays in the win range, and it finishes with a win once that time exceeds timeToWin. Each drink
 * the player takes reveals another bottle on the table, and filling every slot finishes with a
 * loss. Finishing records the result in GameManager and loads the next scene through LoadScene.
 * Awake also spawns the friend that matches the chosen character.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DrinkingGameSceneManager : MonoBehaviour
{
    public DrinkingGamePlayerController drinkingGamePlayerController;

    public Animator hintThoughtBubbleAnimator;
    public GameObject[] bottlesOnTable;
    public float timeToWin;

    public GameObject femaleFriendPrefab;
    public GameObject maleFriendPrefab;
    public Transform friendParent;

    bool gameInProgress = true;
    bool roundInProgress = true;
    int numberOfBottlesDrank;
    /// <summary>
    /// Reset to 0 on any frame the arm is outside the win range, so timeToWin must be held without
    /// a break.
    /// </summary>
    float timeInWinCondition;

    LoadScene loadSceneScript;

    private void Awake()
    {
        loadSceneScript = GetComponent<LoadScene>();
        SpawnFriend();
    }

    private void Start()
    {
        // Every bottle starts hidden; PutDrinkOnTable reveals one per drink.
        foreach (GameObject g in bottlesOnTable)
            g.GetComponent<SpriteRenderer>().enabled = false;
    }

    private void Update()
    {
        if (roundInProgress)
        {
            if (drinkingGamePlayerController.ArmInWinRange())
            {
                timeInWinCondition += Time.deltaTime;
                if (gameInProgress && timeInWinCondition > timeToWin)
                    StartCoroutine(TriggerDrinkingGameFinish(true));
            }
            else
                timeInWinCondition = 0;
        }
    }

    public void StartRound()
    {
        roundInProgress = true;
    }

    public void EndRound()
    {
        roundInProgress = false;
    }

    public bool DrinkingGameInProgress()
    {
        return gameInProgress;
    }

    /// <summary>
    /// gameInProgress is cleared first so TakeDrink does not start another round, nor Update another
    /// finish. On a win the arm is lowered before the scene loads.
    /// </summary>
    private IEnumerator TriggerDrinkingGameFinish(bool playerWon)
    {
        gameInProgress = false;
        GameManager.Instance.HasPlayedDrinkingGame = true;
        GameManager.Instance.HasBeatDrinkingGame = playerWon;
        if (playerWon)
            yield return drinkingGamePlayerController.PlayerWin();
        loadSceneScript.LoadGameScene();
        yield return null;
    }

    public void PutDrinkOnTable()
    {
        // The count is 1-based, so the third drink reveals bottlesOnTable[2].
        numberOfBottlesDrank++;
        for (int i = 0; i < bottlesOnTable.Length; i++)
            bottlesOnTable[numberOfBottlesDrank - 1].GetComponent<SpriteRenderer>().enabled = true;

        // The hint arrow flashes only after the third and fifth drinks.
        if (numberOfBottlesDrank == 3 || numberOfBottlesDrank == 5)
            hintThoughtBubbleAnimator.SetTrigger("FlashDownArrow");

        // With six slots, for example, the sixth drink ends the game as a loss.
        if (numberOfBottlesDrank >= bottlesOnTable.Length)
            StartCoroutine(TriggerDrinkingGameFinish(false));
    }

    public BarFriendScript SpawnFriend()
    {
        BarFriendScript friendScript = null;
        GameManager.PlayerCharacterSelection selectedCharacter = GameManager.Instance.playerCharacterSelection;
        switch(selectedCharacter)
        {
            default:
            case GameManager.PlayerCharacterSelection.Female:
                GameObject femaleFriend = Instantiate(femaleFriendPrefab, friendParent);
                friendScript = femaleFriend.GetComponent<BarFriendScript>();
                break;

            case GameManager.PlayerCharacterSelection.Male:
                GameObject maleFriend = Instantiate(maleFriendPrefab, friendParent);
                friendScript = maleFriend.GetComponent<BarFriendScript>();
                break;
        }
        friendScript.SetTriggerAnimators("FriendDrinking", true);
        return friendScript;
    }
}
