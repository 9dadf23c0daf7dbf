/*
 * Holds at most one pending motion id. Stock overwrites it, and Consume hands it out once and
 * empties the slot. OnStockChanged fires whenever Stock stores an id, or Consume or Clear empties
 * a filled slot.
 */
using System;
using UnityEngine;

public class Live2DMotionStock : MonoBehaviour
{
    private string stockedMotionId;

    public bool HasMotion
    {
        get { return !string.IsNullOrWhiteSpace(stockedMotionId); }
    }

    public string StockedMotionId
    {
        get { return stockedMotionId; }
    }

    public event Action OnStockChanged;

    public void Stock(string motionId)
    {
        if (string.IsNullOrWhiteSpace(motionId)) {
            return;
        }

        // A newer id replaces an unconsumed one: Stock("A") followed by Stock("B") makes Consume
        // return "B".
        stockedMotionId = motionId;
        OnStockChanged?.Invoke();
    }

    public string Consume()
    {
        if (!HasMotion) {
            return null;
        }

        string motionId = stockedMotionId;
        stockedMotionId = null;
        OnStockChanged?.Invoke();

        return motionId;
    }

    public void Clear()
    {
        if (!HasMotion) {
            return;
        }

        stockedMotionId = null;
        OnStockChanged?.Invoke();
    }
}
