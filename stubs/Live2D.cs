// Stand-in for the Live2D Cubism SDK: the model's parameters as components, the motion
// controller keeping the last clip it was asked to play, and the expression index. It renders
// and animates nothing.
using UnityEngine;

namespace Live2D.Cubism.Core
{
    public class CubismParameter : MonoBehaviour
    {
        public string Id;
        public float Value;
    }

    public class CubismModel : MonoBehaviour
    {
        public CubismParameter[] Parameters => GetComponentsInChildren<CubismParameter>(true);
    }
}

namespace Live2D.Cubism.Framework.Motion
{
    public static class CubismMotionPriority
    {
        public const int PriorityNormal = 2;
        public const int PriorityForce = 3;
    }

    public class CubismMotionController : MonoBehaviour
    {
        /// <summary>
        /// The clip last asked for (not SDK API; for the host and tests).
        /// </summary>
        public AnimationClip LastClip { get; private set; }

        public void PlayAnimation(AnimationClip clip, int layerIndex = 0, int priority = CubismMotionPriority.PriorityNormal, bool isLoop = true, float speed = 1f)
        {
            LastClip = clip;
        }
    }
}

namespace Live2D.Cubism.Framework.Expression
{
    public class CubismExpressionController : MonoBehaviour
    {
        public int CurrentExpressionIndex = -1;
    }
}
