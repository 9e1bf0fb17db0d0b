using System.Collections.Concurrent;
using System.Reflection;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using NCalc;

namespace Eldeza.ExpressionEvaluator.Implementation;

/// <summary>
/// Maps a (from, to) type pair to a converter method found by one fixed name; only pairs supplied
/// by the given converters are allowed.
/// </summary>
internal sealed class CustomConversionTableWithFixedMethodName : ICustomConversionTable
{
    private readonly ConstantSet<(Type From, Type To)> _allowedConversions;
    private readonly string _conversionMethodName;
    /// <summary>
    /// Cache of resolved methods keyed by source, target and context type, shared across threads.
    /// </summary>
    private readonly ConcurrentDictionary<TypesTrio, MethodInfo> _conversionMethodInfos = new();


    public CustomConversionTableWithFixedMethodName(
        string conversionMethodName,
        ReadOnlyList<IValueTypeConverter> converters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(converters.IsValid, nameof(converters));
        Guard.ThrowIf.Argument.IsNullOrEmpty(conversionMethodName, nameof(conversionMethodName));

        _conversionMethodName = conversionMethodName;
        // Duplicate (From, To) pairs from several converters collapse into one allowed conversion.
        _allowedConversions = converters.ToConstantSet(c => (c.From, c.To));
    }

    private readonly record struct TypesTrio(Type FromType, Type ToType, Type ContextType);
}
