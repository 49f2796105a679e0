using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Fades the screen out, records the scene being left in the GameManager, and loads the next scene.
/// </summary>
public class FadeSceneManager : MonoBehaviour
{
    public Image fadeImage;
    public float fadeTime = 1f;

    /// <summary>
    /// skipFade loads at once, with no fade.
    /// </summary>
    public IEnumerator TransitionSceneOut(DischargedGameScenes.SceneName nextScene, bool skipFade)
    {
        for (float elapsedTime = 0; !skipFade && elapsedTime < fadeTime; elapsedTime += Time.deltaTime)
        {
            fadeImage.color = new Color(0, 0, 0, elapsedTime / fadeTime);
            yield return null;
        }
        fadeImage.color = new Color(0, 0, 0, 1);

        // The active scene's file name ends with its SceneName, after the two digits and the dash.
        GameManager.Instance.lastPlayerLocation = Enum.Parse<DischargedGameScenes.SceneName>(SceneManager.GetActiveScene().name.Substring(3));
        SceneManager.LoadScene(DischargedGameScenes.GetSceneFileName(nextScene));
    }
}
