/*
 * Changes the Live2D expression by id through the context and completes at once; with no Live2D
 * controller it only completes.
 */
using System;
using UnityEngine;


public class ExpressionCommand : EventCommand
{
    public string expressionId;

    public override void Execute(EventContext context, Action onComplete)
    {
        // 安全チェック（クラッシュ防止）
        if (context.live2D == null)
        {
            onComplete?.Invoke();
            return;
        }

        context.live2D.ChangeExpression(expressionId);

        onComplete?.Invoke();
    }
}
