/*
 * Contract for compiling, evaluating, or turning an expression into a logical expression, each
 * returning success as a bool; the out value may be null only when false is returned.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ExpressionEvaluator
{
    public interface IConcurrentExpressionEvaluator
    {
        bool TryCompile(string expression, ExpressionEvaluationContext evaluationContext, System.Type targetType);

        bool TryEvaluate(string expression, ExpressionEvaluationContext evaluationContext, System.Type targetType,
            [MaybeNullWhen(returnValue: false)] out object result);

        bool TryGetLogicalExpression(string expression, [MaybeNullWhen(returnValue: false)] out ILogicalExpression logicalExpression);
    }
}
