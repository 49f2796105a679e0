/*
 * Places the player on the street outside the place they last came from, using
 * GameManager.lastPlayerLocation, then snaps the follow camera to the player. Several scenes share
 * one exit: an intro and its main scene come out at the same door, and None, Intro, Track and
 * Airport all come out at the airport, so a fresh game starts there. Any other value leaves the
 * player where the scene placed them.
 */
using UnityEngine;

public class StreetSpawnPositionController : MonoBehaviour
{
    public CameraFollow cameraFollow;
    public Transform player;

    public Transform ExitAirportPosition;
    public Transform ExitBarPosition;
    public Transform ExitArcadePosition;
    public Transform ExitVAPosition;
    public Transform ExitUniversityPosition;

    // Start is called before the first frame update
    void Start()
    {
        // None, Intro and Track all map to the airport exit along with Airport itself.
        if (GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.None
            || GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.Intro
            || GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.Track
            || GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.Airport)
        {
            player.transform.position = ExitAirportPosition.position;
        }
        else if (GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.Bar
            || GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.DrinkingGame)
        {
            player.transform.position = ExitBarPosition.position;
        }
        else if (GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.Arcade)
        {
            player.transform.position = ExitArcadePosition.position;
        }
        else if (GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.VAIntro
            || GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.VA)
        {
            player.transform.position = ExitVAPosition.position;
        }
        else if (GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.UniversityIntro
            || GameManager.Instance.lastPlayerLocation == DischargedGameScenes.SceneName.University)
        {
            player.transform.position = ExitUniversityPosition.position;
        }

        // Runs after every branch, including when no location matched.
        cameraFollow.SnapToTarget();
    }
}
