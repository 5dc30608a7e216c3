using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the screen from a colour (fade in) or to it (fade out), then calls back. A new fade
/// replaces the one running.
/// </summary>
public class CameraFade : MonoBehaviour
{
    public Color fadeColor;
    /// <summary>
    /// How much of the screen the colour covers, from 0 to 1.
    /// </summary>
    public float alpha;

    public static void StartAlphaFade(Color color, bool isFadeIn, float fadeDuration)
    {
        StartAlphaFade(color, isFadeIn, fadeDuration, 0, null);
    }

    public static void StartAlphaFade(Color color, bool isFadeIn, float fadeDuration, float fadeDelay, Action onFadeFinish)
    {
        CameraFade fade = FindObjectOfType<CameraFade>();
        if (fade == null)
        {
            fade = new GameObject("CameraFade").AddComponent<CameraFade>();
        }
        fade.fadeColor = color;
        fade.StopAllCoroutines();
        fade.StartCoroutine(fade.Fade(isFadeIn, fadeDuration, fadeDelay, onFadeFinish));
    }

    IEnumerator Fade(bool isFadeIn, float fadeDuration, float fadeDelay, Action onFadeFinish)
    {
        yield return new WaitForSeconds(fadeDelay);
        for (float t = 0; t < fadeDuration; t += Time.deltaTime)
        {
            alpha = isFadeIn ? 1 - t / fadeDuration : t / fadeDuration;
            yield return null;
        }
        alpha = isFadeIn ? 0 : 1;
        if (onFadeFinish != null)
        {
            onFadeFinish();
        }
    }
}
