/*
 * Caches compiled expressions by expression text plus DependentTypes, shared across threads within
 * the application lifetime scope. Each entry holds a Lazy, so callers racing on one key share a
 * single compilation. GetOrCompile forces the compilation. TryGetCompiledExpression only reports
 * entries whose compilation has already finished.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;

namespace Eldeza.ExpressionEvaluator.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentCompiledExpressionsCache : IConcurrentCompiledExpressionsCache
{
    private readonly ConcurrentDictionary<ExpressionWithDependentTypes, Lazy<ICompiledExpression>>
        _compiledExpressionsCache = new();

    public ICompiledExpression GetOrCompile(string expression, DependentTypes dependentTypes,
        Func<ICompiledExpression> compile)
    {
        ThrowIf.Argument.IsNull(dependentTypes);
        ThrowIf.Argument.IsNull(expression);
        ThrowIf.Argument.IsNull(compile);

        var key = new ExpressionWithDependentTypes(expression, dependentTypes);
        // The compile delegate goes to the factory as state, so no closure is allocated. GetOrAdd
        // returns the stored Lazy, whose default thread-safety mode lets only one thread run
        // compile.
        var lazy = _compiledExpressionsCache.GetOrAdd(key, (_, bm) => new Lazy<ICompiledExpression>(bm), compile);

        try
        {
            return lazy.Value;
        }
        catch
        {
#pragma warning disable CA2012
            // A failed Lazy keeps rethrowing its cached exception, so this exact pair is removed
            // and a later call retries. A different Lazy that another thread stored meanwhile is
            // not removed.
            _compiledExpressionsCache.TryRemove(new KeyValuePair<ExpressionWithDependentTypes, Lazy<ICompiledExpression>>(key, lazy));
#pragma warning restore CA2012
            throw;
        }
    }

    public bool TryGetCompiledExpression(string expression, DependentTypes dependentTypes,
        [MaybeNullWhen(false)] out ICompiledExpression compiledExpression)
    {
        ThrowIf.Argument.IsNull(dependentTypes);
        ThrowIf.Argument.IsNull(expression);

        var key = new ExpressionWithDependentTypes(expression, dependentTypes);
        // IsValueCreated keeps this lookup from triggering or blocking on a compilation still in
        // progress; such entries count as a miss.
        if (_compiledExpressionsCache.TryGetValue(key, out var value) && value.IsValueCreated)
        {
            compiledExpression = value.Value;
            return true;
        }

        compiledExpression = null;
        return false;
    }

    /// <summary>
    /// Record equality makes keys compare by expression text and by DependentTypes' own equality.
    /// </summary>
    private sealed record ExpressionWithDependentTypes(string Expression, DependentTypes DependentTypes);
}
