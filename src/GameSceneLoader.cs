/*
 * Loads scenes by the enum name of SceneType through a coroutine, optionally wrapped in a
 * half-second fade-out and fade-in from the persistent effect manager. IsLoading is set on request
 * and cleared after the fade-in or on failure. A request made while it is set is logged and
 * dropped, so only one load runs at a time. The finished callback runs after IsLoading is cleared,
 * so it can start another load.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneLoader : MonoBehaviour
{
    public bool IsLoading { get; private set; }

    public void LoadScene(
        SceneType scene,
        SceneLoadMode mode = SceneLoadMode.Single,
        bool useFade = true,
        Action finished = null)
    {
        if (IsLoading)
        {
            Debug.LogWarning($"Scene load already running : {scene}");

            return;
        }

        IsLoading = true;

        // StartCoroutine ties the load to this component, so the component must stay active across
        // the scene change for the fade-in and the callback to run.
        StartCoroutine(
            LoadRoutine(
                scene,
                mode,
                useFade,
                finished
            )
        );
    }

    private IEnumerator LoadRoutine(
        SceneType scene,
        SceneLoadMode mode,
        bool useFade,
        Action finished)
    {
        // The fade is skipped, not awaited, when the persistent root or its effect manager is
        // missing, so loads still proceed without them.
        bool canFade =
            useFade &&
            PersistentRoot.Instance != null &&
            PersistentRoot.Instance.Effect != null;

        //フェードアウト
        if (canFade)
        {
            bool fadeFinished = false;

            PersistentRoot.Instance.Effect.FadeOut(
                0.5f,
                () =>
                {
                    fadeFinished = true;
                }
            );
            // The fade reports completion only through its callback, so the coroutine waits on the
            // flag. IsLoading stays set until that callback runs.
            yield return new WaitUntil(() => fadeFinished);
        }

        //ロード開始
        AsyncOperation load =
            SceneManager.LoadSceneAsync(
                GetSceneName(scene),
                mode == SceneLoadMode.Single
                    ? LoadSceneMode.Single
                    : LoadSceneMode.Additive
            );

        // On a null operation IsLoading is reset so later loads are allowed, but no fade-in runs
        // and finished is not called.
        if (load == null)
        {
            Debug.LogError($"Scene load failed : {scene}");

            IsLoading = false;

            yield break;
        }

        //ロード中
        yield return load;

        //フェードイン
        if (canFade)
        {
            bool fadeFinished = false;

            PersistentRoot.Instance.Effect.FadeIn(
                0.5f,
                () =>
                {
                    fadeFinished = true;
                }
            );

            yield return new WaitUntil(() => fadeFinished);
        }

        IsLoading = false;

        finished?.Invoke();
    }

    private string GetSceneName(SceneType scene)
    {
        // The enum name is the scene name; for example, SceneType.Title loads the scene named
        // "Title".
        return scene.ToString();
    }
}
