using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ExpressionEvaluator.Implementation;

/// <summary>
/// Compiled expressions by expression text and dependent types.
/// </summary>
internal interface IConcurrentCompiledExpressionsCache
{
    ICompiledExpression GetOrCompile(string expression, DependentTypes dependentTypes, Func<ICompiledExpression> compile);

    bool TryGetCompiledExpression(string expression, DependentTypes dependentTypes,
        [MaybeNullWhen(false)] out ICompiledExpression compiledExpression);
}
