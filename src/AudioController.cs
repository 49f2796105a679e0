using System.Collections;
using UnityEngine;

public static class AudioController
{
    /// <summary>
    /// Lowers the volume to 0 over fadeTime seconds, then stops the source.
    /// </summary>
    public static IEnumerator FadeOut(AudioSource audioSource, float fadeTime)
    {
        float startVolume = audioSource.volume;
        while (audioSource.volume > 0)
        {
            audioSource.volume -= startVolume * Time.deltaTime / fadeTime;
            yield return null;
        }
        audioSource.Stop();
    }
}
