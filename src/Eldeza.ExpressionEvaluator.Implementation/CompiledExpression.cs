/*
 * Wraps a compiled expression as a pair of delegates. Each Invoke builds a fresh state object from
 * the evaluation context with the state creator, runs the expression function on that state and
 * returns the result as object. A cached instance can therefore be reused with new parameter
 * values.
 */
using System;
using Guard;

namespace Eldeza.ExpressionEvaluator.Implementation;

internal sealed class CompiledExpression<TState, TReturn> : ICompiledExpression
    where TState : class
{
    private readonly Func<TState, TReturn> _function;
    private readonly Func<ExpressionEvaluationContext, TState> _stateCreator;

    public CompiledExpression(Func<ExpressionEvaluationContext, TState> stateCreator, Func<TState, TReturn> function)
    {
        ThrowIf.Argument.IsNull(function);
        ThrowIf.Argument.IsNull(stateCreator);

        _function = function;
        _stateCreator = stateCreator;
    }

    public object Invoke(ExpressionEvaluationContext evaluationContext)
    {
        ThrowIf.Argument.IsNull(evaluationContext);
        var state = _stateCreator(evaluationContext);
        var result = _function(state);
        // A null result is treated as an error here, not handed back to the caller.
        ThrowIf.Variable.IsNull(result);
        return result;
    }
}
