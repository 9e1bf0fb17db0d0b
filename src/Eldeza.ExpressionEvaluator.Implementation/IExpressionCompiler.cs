using System.Diagnostics.CodeAnalysis;
using NCalc;

namespace Eldeza.ExpressionEvaluator.Implementation;

/// <summary>
/// Non-generic view of <see cref="ExpressionCompiler{TState,TReturn}"/>, whose type arguments are
/// known only at run time.
/// </summary>
internal interface IExpressionCompiler
{
    bool TryCompileExpression(Func<ExpressionEvaluationContext, object?> stateCreator, Expression expression,
        [MaybeNullWhen(false)] out ICompiledExpression? compiledExpression);
}
