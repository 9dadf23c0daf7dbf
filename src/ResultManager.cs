/*
 * Serves the result scene. CurrentResult reads through to the persistent result store, and
 * farewell texts are picked from the serialized list by index or at random, with recognition
 * placeholders resolved. On Start it stops all sound effects and the voice, leaving BGM alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResultManager
    : MonoBehaviour
{
    //--------------------------------
    // Result
    //--------------------------------

    public GameResultData CurrentResult
    {
        get
        {
            return PersistentRoot
                .Instance
                .ResultStore
                .CurrentResult;
        }
    }

    //--------------------------------
    // Farewell
    //--------------------------------

    [Header("Farewell")]
    [SerializeField]
    private List<
        ResultFarewellEntry>
        farewellEntries = new();

    private void Start()
    {
        PersistentRoot
            .Instance
            .Audio
            .StopAllSE();

        PersistentRoot
            .Instance
            .Audio
            .StopVoice();
    }

    public string GetFarewellText(
        int index)
    {
        // Any index out of range, including any index on an empty list, logs a warning and returns
        // an empty string instead of throwing.
        if (index < 0
            || index >= farewellEntries.Count)
        {
            Debug.LogWarning(
                $"Farewell index out of range : {index}"
            );

            return string.Empty;
        }

        string text =
            farewellEntries[index].text;

        RecognitionManager manager =
            PersistentRoot
                .Instance
                .Recognition;

        // Without a recognition manager the raw text is returned with its placeholders intact.
        if (manager == null)
        {
            return text;
        }

        return manager.Resolve(
            text
        );
    }

    public string GetRandomFarewellText()
    {
        if (farewellEntries.Count == 0)
        {
            return string.Empty;
        }

        // Integer Random.Range excludes the upper bound, so with 3 entries the index is 0, 1 or 2
        // and always valid.
        int index =
            Random.Range(
                0,
                farewellEntries.Count
            );

        return GetFarewellText(index);
    }

}
