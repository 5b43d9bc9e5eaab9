/*
 * Runs float tweens as coroutines on one lazily created GameObject. Fade interpolates linearly
 * between two values over a duration, passes each value to a callback, then runs an end callback.
 * FadePingPong runs that forward and then back.
 */
using UnityEngine;
using System.Collections;
using System;

public class TweenManager : MonoBehaviour
{
    private static TweenManager instance;

    public static TweenManager Instance
    {
        get
        {
            // Created on first access when none exists, so callers need no scene setup.
            if (instance == null)
            {
                instance = new GameObject("TweenManager").AddComponent<TweenManager>();
            }
            return instance;
        }
    }

    private IEnumerator FadeC(Action<float> action, float from, float to, float duration, Action ends)
    {
        float elapsedTime = 0;
        // A duration of 0 or less skips the loop entirely, so only `ends` runs. Elapsed time is
        // added before the value is computed, so the last value the action gets is `to`.
        while (elapsedTime < duration)
        {
            yield return new WaitForEndOfFrame();
            elapsedTime += Time.deltaTime;
            if (action != null)
            {
                // elapsedTime can pass duration on the last frame, but Mathf.Lerp clamps t to
                // 0..1, so the value never goes past to.
                float lerp = Mathf.Lerp(from, to, elapsedTime / duration);
                action(lerp);
            }
            yield return null;
        }
        if (ends != null)
        {
            ends();
        }
        yield return null;
    }

    private IEnumerator FadePingPongC(Action<float> action, float from, float to, float duration, Action ends)
    {
        // Only the return leg gets the end callback, so it fires once after both halves, and each
        // half takes the full duration.
        yield return StartCoroutine(FadeC(action, from, to, duration, null));
        yield return StartCoroutine(FadeC(action, to, from, duration, ends));
    }

    public void Fade(Action<float> action, float from, float to, float duration, Action ends)
    {
        StartCoroutine(FadeC(action, from, to, duration, ends));
    }

    public void FadePingPong(Action<float> action, float from, float to, float duration, Action ends)
    {
        StartCoroutine(FadePingPongC(action, from, to, duration, ends));
    }
}
