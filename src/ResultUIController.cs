/*
 * Fills the result screen from the store's current result on Start. It shows the four parameter
 * values, the summary counts, the burst rate as a percentage and the favorite tagged command, then
 * hands the success timeline to the timeline view. A current result must be set before this scene
 * starts, because Start reads its fields without a null check.
 */
using UnityEngine;

public class ResultUIController
    : MonoBehaviour
{
    //--------------------------------
    // Parameter
    //--------------------------------

    [Header("Parameter")]
    [SerializeField]
    private TMPro.TMP_Text trust;

    [SerializeField]
    private TMPro.TMP_Text hypnosis;

    [SerializeField]
    private TMPro.TMP_Text voltage;

    [SerializeField]
    private TMPro.TMP_Text alert;

    //--------------------------------
    // Summary
    //--------------------------------

    [Header("Summary")]
    [SerializeField]
    private TMPro.TMP_Text totalDay;

    [SerializeField]
    private TMPro.TMP_Text burstCount;

    [SerializeField]
    private TMPro.TMP_Text burstTagCount;

    [SerializeField]
    private TMPro.TMP_Text specialCount;

    [SerializeField]
    private TMPro.TMP_Text burstRate;

    [SerializeField]
    private TMPro.TMP_Text favoriteBurstCommand;
    [Header("Timeline")]

    [SerializeField]
    private BurstTimelineView timeline;

    private void Start()
    {
        GameResultData result =
            PersistentRoot.Instance
                .ResultStore.CurrentResult;

        ShowParameter(result);

        ShowSummary(result);

        // The timeline holds only successful commands, because TimelineRecorder adds nothing for
        // failures.
        timeline.Show(result.burstTimeline);
    }

    private void ShowParameter(
        GameResultData result)
    {
        trust.text =
            result.trust.ToString();

        hypnosis.text =
            result.hypnosis.ToString();

        voltage.text =
            result.voltage.ToString();

        alert.text =
            result.alert.ToString();
    }

    private void ShowSummary(
        GameResultData result)
    {
        totalDay.text =
            result.totalDay.ToString();

        burstCount.text =
            result.burstCount.ToString();

        burstTagCount.text =
            result.burstTagCommandCount.ToString();

        specialCount.text =
            result.specialCommandCount.ToString();

        // P1 formats the fraction as a percentage with one decimal in the current culture; for
        // example, 0.3 shows as about 30.0%.
        burstRate.text =
            $"{result.burstRate:P1}";

        // A dash shows when no command with tags was recorded, since the builder then leaves
        // favoriteBurstCommand null.
        favoriteBurstCommand.text =
            result.favoriteBurstCommand != null
            ? result.favoriteBurstCommand.displayName
            : "-";
    }
}
