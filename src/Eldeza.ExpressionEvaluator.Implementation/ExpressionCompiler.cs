/*
 * Turns a parsed NCalc expression into a typed lambda from TState to TReturn and pairs it with the
 * state creator. If conversion throws or returns null, the method returns false.
 */
using System.Diagnostics.CodeAnalysis;
using NCalc;

namespace Eldeza.ExpressionEvaluator.Implementation;

internal sealed class ExpressionCompiler<TState, TReturn> : IExpressionCompiler
where TState: class
{
    public bool TryCompileExpression(Func<ExpressionEvaluationContext, object?> stateCreator, Expression expression,
        [MaybeNullWhen(false)] out ICompiledExpression? compiledExpression)
    {
        Guard.ThrowIf.Argument.IsNull(stateCreator, nameof(stateCreator));
        Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));

        compiledExpression = null;
        Func<TState, TReturn?>? lambda;
        try
        {
           lambda = expression.ToLambdaWithConversions<TState, TReturn>();
        }
        catch (Exception)
        {
            return false;
        }

        if (lambda is null)
            return false;

        // This delegate cast is checked at run time and sits outside the try. A stateCreator whose
        // actual type is not Func<ExpressionEvaluationContext, TState> therefore throws
        // InvalidCastException.
        compiledExpression = new CompiledExpression<TState, TReturn>((Func<ExpressionEvaluationContext, TState>)stateCreator, lambda);
        return true;
    }
}
