/*
 * Cross-fades a background image under a separate overlay image. The overlay takes the given
 * color, fades to opaque, the sprite is swapped while it is hidden, then the overlay fades back
 * out and the callback runs. Only one transition runs at a time, because each call kills the tween
 * stored from the previous call.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class BackgroundManager
    : MonoBehaviour
{
    [SerializeField]
    private Image backgroundImage;

    [SerializeField]
    private Image fadeImage;

    private Tween currentTween;

    public void Change(
        Sprite sprite,
        Color fadeColor,
        float fadeTime,
        System.Action finished)
    {
        // Killing a running sequence skips its OnComplete, so the earlier caller's finished
        // callback does not fire.
        currentTween?.Kill();

        // The zero-length DOColor sets the color instantly, including its alpha. The joined fade
        // then runs to opaque over fadeTime. With fadeTime 0.5 the change takes 0.5s in and 0.5s
        // out, 1s in total.
        currentTween =

            DOTween.Sequence()

                .Append(
                    fadeImage
                        .DOColor(
                            fadeColor,
                            0f
                        )
                )
                .Join(
                    fadeImage
                        .DOFade(
                            1f,
                            fadeTime
                        )
                )

                .AppendCallback(() =>
                {
                    backgroundImage.sprite = sprite;
                })

                .Append(
                    fadeImage
                        .DOFade(
                            0f,
                            fadeTime
                        )
                )
                .OnComplete(() =>
                {
                    finished?.Invoke();
                });
    }
}
