/*
 * Condition asset that reads one burst flag from the context, chosen by the serialized check type,
 * and compares it with the expected value.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Reaction/Conditions/Burst")]
public class BurstCondition : BoolCondition
{
    [SerializeField]
    private BurstCheckType type;

    public void Initialize(
    BurstCheckType type,
    bool expected = true)
    {
        this.type = type;
        SetExpected(expected);
    }

    public override bool Match(EventContext context)
    {
        // An unknown check type reads as false, which still passes when expected is false.
        bool value = type switch
        {
            BurstCheckType.CanBurst => context.burst.CanBurst,
            BurstCheckType.IsBurst => context.burst.IsBurst,
            _ => false
        };

        return Compare(value);
    }
}
