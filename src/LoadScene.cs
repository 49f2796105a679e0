using UnityEngine;

/// <summary>
/// Loads sceneToLoad through the fade, from code or an animation event.
/// </summary>
public class LoadScene : MonoBehaviour
{
    public FadeSceneManager fadeSceneManager;
    public DischargedGameScenes.SceneName sceneToLoad;

    public void LoadGameScene()
    {
        StartCoroutine(fadeSceneManager.TransitionSceneOut(sceneToLoad, false));
    }
}
