/*
 * Reveals the clipboard by activating every child object on the first StartCutscene call, then
 * fades out to nextScene after a nine-second hold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClipboardCutsceneManager : MonoBehaviour
{
    public FadeSceneManager fadeSceneManager;
    public DischargedGameScenes.SceneName nextScene;
    bool clipboardActive;
    // Start is called before the first frame update
    void Start()
    {
        clipboardActive = false; 
    }

    public void StartCutscene() {
        // Children are activated only once; later calls skip this but still start another timed
        // transition.
        if (clipboardActive == false ) {
            for (int i = 0; i < transform.childCount; ++i)
                transform.GetChild(i).gameObject.SetActive(true);
            clipboardActive = true;
        }
        StartCoroutine(StartNextScene(nextScene));
    }
    
    IEnumerator StartNextScene (DischargedGameScenes.SceneName nextScene)
    {
        // Fixed hold in scaled seconds before the fade-out begins.
        yield return new WaitForSeconds(9f);

        yield return fadeSceneManager.TransitionSceneOut(nextScene, false);
    }
}
