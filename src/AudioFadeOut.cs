using UnityEngine;

/// <summary>
/// Fades out the AudioSource on this object.
/// </summary>
public class AudioFadeOut : MonoBehaviour
{
    public float fadeTime = 3f;

    public void FadeAudio()
    {
        StartCoroutine(AudioController.FadeOut(GetComponent<AudioSource>(), fadeTime));
    }
}
