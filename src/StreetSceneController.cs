/*
 * On Start, shows a door only for each area not yet finished and hides the frogger level unless
 * all four are finished; CopManager.CopLeft later calls ActivateFrogger.
 */
using UnityEngine;

public class StreetSceneController : MonoBehaviour
{
    public Animator cop;

    public GameObject FroggerLevel;

    public GameObject BarDoor;
    public GameObject VADoor;
    public GameObject UniversityDoor;
    public GameObject ArcadeDoor;

    // Start is called before the first frame update
    void Start()
    {
        // A door stays active while its area is incomplete: the drinking game and VA level must be
        // beaten, the university and arcade only played.
        if (GameManager.Instance.HasBeatDrinkingGame == true)
        {
            BarDoor.SetActive(false);
        }
        else
        {
            BarDoor.SetActive(true);
        }

        if (GameManager.Instance.HasBeatVALevel == true)
        {
            VADoor.SetActive(false);
        }
        else
        {
            VADoor.SetActive(true);
        }
        if (GameManager.Instance.HasPlayedUniversity == true)
        {
            UniversityDoor.SetActive(false);
        }
        else
        {
            UniversityDoor.SetActive(true);
        }
        if (GameManager.Instance.HasPlayedArcade == true)
        {
            ArcadeDoor.SetActive(false);
        }
        else
        {
            ArcadeDoor.SetActive(true);
        }
        // If any flag is false the frogger level is hidden; when all are true it keeps the active
        // state set in the scene.
        if (GameManager.Instance.HasBeatDrinkingGame == false || GameManager.Instance.HasBeatVALevel == false || GameManager.Instance.HasPlayedUniversity == false || GameManager.Instance.HasPlayedArcade == false) 
        {
            FroggerLevel.SetActive (false);
        }   
    }

    public void ActivateFrogger()
    {
        FroggerLevel.SetActive(true);
    }
}
