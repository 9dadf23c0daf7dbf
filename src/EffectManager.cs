/*
 * Screen fade and real-time wait helper. A full-screen image's alpha is tweened with unscaled
 * time, and the image blocks raycasts from the start of a fade until a FadeIn finishes. Only one
 * timed fade runs at a time, so a request made during another is dropped with a warning and its
 * callback never fires. Without an image, both fades call back at once.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance { get; private set; }

    [SerializeField]
    private UnityEngine.UI.Image fadeImage;

    private Coroutine currentFade;

    void Awake()
    {
        Instance=this;
        // The screen starts transparent and passes clicks through.
        SetAlpha(0f);

        if(fadeImage!=null)
        {
            fadeImage.raycastTarget=false;
        }
    }

    public void FadeOut(float duration,Action finished=null)
    {
        if(fadeImage==null)
        {
            finished?.Invoke();
            return;
        }

        // The input block set here stays on after FadeOut completes, and only a finished FadeIn
        // clears it.
        fadeImage.raycastTarget=true;

        StartFade(
            fadeImage.color.a,
            1f,
            duration,
            finished
        );
    }

    public void FadeIn(float duration,Action finished=null)
    {
        if(fadeImage==null)
        {
            finished?.Invoke();
            return;
        }

        fadeImage.raycastTarget=true;

        StartFade(
            fadeImage.color.a,
            0f,
            duration,
            ()=>
            {
                fadeImage.raycastTarget=false;
                finished?.Invoke();
            }
        );
    }

    void StartFade(float from,float to,float duration,Action finished)
    {
        if(currentFade!=null)
        {
            Debug.LogWarning("Fade request ignored because another fade is running.");
            return;
        }

        // A zero duration has already finished here, so its handle is not kept.
        Coroutine fade=StartCoroutine(
            FadeRoutine(from,to,duration,finished)
        );

        if(duration>0f)
        {
            currentFade=fade;
        }
    }

    IEnumerator FadeRoutine(float from,float to,float duration,Action finished)
    {
        // Zero or negative durations finish on the first step: the alpha jumps to the target and
        // the callback runs at once.
        if(duration<=0f)
        {
            SetAlpha(to);
            currentFade=null;
            finished?.Invoke();
            yield break;
        }

        float time=0f;
        // The tween starts from the given alpha, which the callers read from the image, so a fade
        // continues from the current opacity.
        Color color=fadeImage.color;
        color.a=from;
        fadeImage.color=color;

        while(time<duration)
        {
            time+=Time.unscaledDeltaTime;
            // For a 0.5 s fade from 0 to 1, at 0.2 s elapsed the alpha is 0.4, and the clamp stops
            // overshoot on the last frame.
            float rate=Mathf.Clamp01(time/duration);
            color.a=Mathf.Lerp(from,to,rate);
            fadeImage.color=color;
            yield return null;
        }

        SetAlpha(to);
        // The handle is cleared before the callback, so the callback can start another fade
        // without being refused.
        currentFade=null;
        finished?.Invoke();
    }

    void SetAlpha(float alpha)
    {
        if(fadeImage==null)
        {
            return;
        }

        Color color=fadeImage.color;
        color.a=alpha;
        fadeImage.color=color;
    }

    /// <summary>
    /// Waits run in real time, ignore the time scale, and are independent of fades, so overlapping
    /// waits all complete.
    /// </summary>
    public void Wait(float seconds,Action finished)
    {
        StartCoroutine(WaitRoutine(seconds,finished));
    }

    IEnumerator WaitRoutine(float seconds,Action finished)
    {
        yield return new WaitForSecondsRealtime(seconds);
        finished?.Invoke();
    }
}
