using UnityEngine;

/// <summary>
/// The game's state, kept across scene loads. The host creates it before the first scene loads.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public enum PlayerCharacterSelection
    {
        Male,
        Female
    }

    public PlayerCharacterSelection playerCharacterSelection;
    public DischargedGameScenes.SceneName lastPlayerLocation;
    public bool HasPlayedDrinkingGame;
    public bool HasBeatDrinkingGame;
    public bool BarVetWentHome;
    public bool HasBeatVALevel;
    public bool HasPlayedUniversity;
    public bool HasPlayedArcade;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
