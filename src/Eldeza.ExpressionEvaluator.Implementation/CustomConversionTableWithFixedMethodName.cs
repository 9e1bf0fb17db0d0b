/*
 * Resolves the MethodInfo that converts between two types for a given context type. The allowed
 * (from, to) pairs come from the converters passed to the constructor. For an allowed pair, the
 * named method is looked up on the context type and closed over the pair as a generic method. The
 * result is cached per (from, to, context) trio.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using NCalc;

namespace Eldeza.ExpressionEvaluator.Implementation;

internal sealed class CustomConversionTableWithFixedMethodName : ICustomConversionTable
{
    private readonly ConstantSet<(Type From, Type To)> _allowedConversions;
    private readonly string _conversionMethodName;
    /// <summary>
    /// This dictionary is shared across threads. Entries are never removed, so it grows with each
    /// distinct trio requested.
    /// </summary>
    private readonly ConcurrentDictionary<TypesTrio, MethodInfo> _conversionMethodInfos = new();


    public CustomConversionTableWithFixedMethodName(
        string conversionMethodName,
        ReadOnlyList<IValueTypeConverter> converters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(converters.IsValid, nameof(converters));
        Guard.ThrowIf.Argument.IsNullOrEmpty(conversionMethodName, nameof(conversionMethodName));

        _conversionMethodName = conversionMethodName;
        _allowedConversions = converters.ToConstantSet(c => (c.From, c.To));
    }

    /// <summary>
    /// The context type's conversion method closed over the pair; false for a pair no converter
    /// supplies.
    /// </summary>
    public bool TryGetConversionMethod(Type from, Type to, Type contextType, [NotNullWhen(true)] out MethodInfo? conversionMethod)
    {
        Guard.ThrowIf.Argument.IsNull(from, nameof(from));
        Guard.ThrowIf.Argument.IsNull(to, nameof(to));
        Guard.ThrowIf.Argument.IsNull(contextType, nameof(contextType));

        if (!_allowedConversions.Contains((from, to)))
        {
            conversionMethod = null;
            return false;
        }

        // The static lambda receives the method name as factory state. GetMethod throws
        // AmbiguousMatchException if the name is overloaded. MakeGenericMethod needs a definition
        // with exactly two type parameters; for example, from int to string yields Name<int,
        // string>. A factory that throws stores nothing, so the next call retries.
        conversionMethod = _conversionMethodInfos.GetOrAdd(new TypesTrio(from, to, contextType),
            static (types, methodName) => (types.ContextType.GetMethod(methodName) ??
                    throw new InvalidOperationException($"{types.ContextType} has no method {methodName}"))
                .MakeGenericMethod(types.FromType, types.ToType),
            _conversionMethodName);
        return true;
    }

    /// <summary>
    /// As a record struct it has value equality over all three types, so it can serve as the cache
    /// key.
    /// </summary>
    private readonly record struct TypesTrio(Type FromType, Type ToType, Type ContextType);
}
