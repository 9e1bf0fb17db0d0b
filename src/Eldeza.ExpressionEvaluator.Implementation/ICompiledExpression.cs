namespace Eldeza.ExpressionEvaluator.Implementation;

/// <summary>
/// An expression compiled once, evaluated against any context whose parameters have the types it
/// was compiled for.
/// </summary>
internal interface ICompiledExpression
{
    object Invoke(ExpressionEvaluationContext evaluationContext);
}
