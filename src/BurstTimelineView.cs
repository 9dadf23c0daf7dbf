/*
 * Rebuilds a list view. It destroys every existing child under the content root, then instantiates
 * and initializes one prefab row per item, in list order.
 */
using UnityEngine;

public class BurstTimelineView
    : MonoBehaviour
{
    [SerializeField]
    private BurstTimelineItemView prefab;

    [SerializeField]
    private Transform contentRoot;

    public void Show(
        System.Collections.Generic.IReadOnlyList<
            BurstTimelineItem> items)
    {
        //古い要素削除
        foreach (Transform child
            in contentRoot)
        {
            // Destroy is deferred to the end of the frame, so the old rows are still children
            // while the new ones are added this frame.
            Destroy(child.gameObject);
        }

        //生成
        foreach (var item in items)
        {
            var obj =
                Instantiate(
                    prefab,
                    contentRoot);

            obj.Initialize(item);
        }
    }
}
