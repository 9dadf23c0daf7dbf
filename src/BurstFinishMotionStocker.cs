/*
 * Listens for each burst raised by the burst manager and puts the configured finish motion ID into
 * the shared motion stock, where a later consumer picks it up.
 */
using UnityEngine;

/// <summary>
/// BurstManager.OnBurst をきっかけに、
/// Live2D の Finish モーションIDをストックする。
///
/// 実際の再生は、現在実行中のコマンド演出が
/// 終了したタイミングで Live2DMotionStock から消費する。
/// </summary>
public class BurstFinishMotionStocker : MonoBehaviour
{
    [SerializeField]
    private BurstManager burstManager;

    [SerializeField]
    private Live2DMotionStock motionStock;

    [SerializeField]
    private string finishMotionId = "Finish";

    /// <summary>
    /// This subscription is paired with the unsubscribe in OnDisable, so a disabled component
    /// leaves no handler behind and re-enabling does not add a second one.
    /// </summary>
    private void OnEnable()
    {
        burstManager.OnBurst += HandleBurst;
    }

    private void OnDisable()
    {
        burstManager.OnBurst -= HandleBurst;
    }

    private void HandleBurst()
    {
        motionStock.Stock(finishMotionId);
    }
}
