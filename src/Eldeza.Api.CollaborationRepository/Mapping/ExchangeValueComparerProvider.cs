/*
 * Chooses and caches an exchange comparer for each value type. Explicit rules given to the
 * constructor come first; then a type with its own Equals uses default equality, arrays and
 * read-only lists get a positional sequence comparer, read-only dictionaries and sets get matching
 * comparers, and other enumerables are refused. Sequence and dictionary comparers call GetComparer
 * again for their item or value type, so nested types are resolved recursively through the same
 * cache.
 */
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using Prisarix.Common;
using Prisarix.Extensions;

namespace Eldeza.Api.CollaborationRepository.Mapping;

internal sealed class ExchangeValueComparerProvider : IExchangeValueComparerProvider
{
    /// <summary>
    /// Keyed by each rule's ValueType; ToDictionary throws ArgumentException if two rules share a
    /// value type.
    /// </summary>
    private readonly IReadOnlyDictionary<Type, IExchangeValueComparer> _rules;
    private readonly Dictionary<Type, IExchangeValueComparer> _comparersByValueType = new();

    public ExchangeValueComparerProvider(params IExchangeValueComparer[] rules)
    {
        Guard.ThrowIf.Argument.IsNull(rules, nameof(rules));

        _rules = rules.ToDictionary(rule => rule.ValueType);
    }

    public IExchangeValueComparer GetComparer(Type valueType)
    {
        Guard.ThrowIf.Argument.IsNull(valueType, nameof(valueType));

        return _comparersByValueType.GetOrAdd(valueType, () => CreateComparer(valueType));
    }

    private IExchangeValueComparer CreateComparer(Type valueType)
    {
        // Rules are checked first, so when a byte[] rule is registered, byte[] gets it instead of
        // a sequence comparer over bytes.
        if (_rules.TryGetValue(valueType, out IExchangeValueComparer? comparer))
        {
            return comparer;
        }

        // A type that declares its own equality is compared by it, ahead of the collection rules below.
        if (DeclaresOwnEquality(valueType))
        {
            // e.g. string implements IEnumerable<char> but declares its own Equals, so it lands
            // here instead of being refused below.
            return CreateDefaultComparer(valueType);
        }

        // IsSZArray is true only for single-dimensional zero-based arrays; a multidimensional
        // array matches none of the interfaces below and reaches the enumerable refusal.
        if (valueType.IsSZArray)
        {
            Type? elementType = valueType.GetElementType();
            if (elementType is not null)
            {
                return CreateSequenceComparer(elementType);
            }
        }

        Type? dictionaryInterface = FindInterface(valueType, typeof(IReadOnlyDictionary<,>));
        if (dictionaryInterface is not null)
        {
            // Both generic arguments of the found interface build the comparer type, and the value
            // comparer is resolved for TValue, e.g. IReadOnlyDictionary<string, int[]> yields a
            // dictionary comparer holding a sequence comparer whose items use the default comparer
            // for int.
            return Create(typeof(DictionaryExchangeComparer<,>).MakeGenericType(dictionaryInterface.GetGenericArguments()), GetComparer(dictionaryInterface.GetGenericArguments()[1]));
        }

        Type? setInterface = FindInterface(valueType, typeof(IReadOnlySet<>));
        if (setInterface is not null)
        {
            return Create(
                typeof(SetExchangeComparer<>).MakeGenericType(setInterface.GetGenericArguments()));
        }

        Type? sequenceInterface = FindInterface(valueType, typeof(IReadOnlyList<>));
        if (sequenceInterface is not null)
        {
            // Lists are checked after sets, so a type implementing both is compared as a set.
            return CreateSequenceComparer(sequenceInterface.GetGenericArguments()[0]);
        }

        // Any other enumerable has no defined order, so it is refused rather than compared in enumeration order.
        if (typeof(IEnumerable).IsAssignableFrom(valueType))
        {
            throw new NotSupportedException(UndefinedOrderMessage(valueType));
        }

        return CreateDefaultComparer(valueType);
    }

    private IExchangeValueComparer CreateSequenceComparer(Type itemType)
    {
        return Create(typeof(SequenceExchangeComparer<>).MakeGenericType(itemType), GetComparer(itemType));
    }

    private static IExchangeValueComparer CreateDefaultComparer(Type valueType)
    {
        return Create(typeof(DefaultExchangeComparer<>).MakeGenericType(valueType));
    }

    /// <summary>
    /// The arguments go to the comparer's constructor; the guard catches a created type that is not
    /// an IExchangeValueComparer.
    /// </summary>
    private static IExchangeValueComparer Create(Type comparerType, params object[] arguments)
    {
        IExchangeValueComparer? comparer = Activator.CreateInstance(comparerType, arguments) as IExchangeValueComparer;
        Guard.ThrowIf.Variable.IsNull(comparer, nameof(comparer));

        return comparer!;
    }

    // `Object` and `ValueType` supply only the inherited `Equals`.
    private static bool DeclaresOwnEquality(Type valueType)
    {
        MethodInfo? equality = valueType.GetMethod(nameof(Equals), new[] { typeof(object) });
        // e.g. a record, or a class overriding Equals, returns true; a struct relying on the
        // inherited Equals finds it declared by ValueType and returns false.
        return equality is not null && equality.DeclaringType != typeof(object) && equality.DeclaringType != typeof(ValueType);
    }

    // Also finds the interface on the type itself - `GetInterfaces()` does not report the type itself when it is that interface.
    private static Type? FindInterface(Type valueType, Type openGenericInterface)
    {
        if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == openGenericInterface)
        {
            return valueType;
        }

        // If a type implements several constructions of the interface, whichever GetInterfaces
        // lists first is used, and that order is not specified.
        foreach (Type implemented in valueType.GetInterfaces())
        {
            if (implemented.IsGenericType && implemented.GetGenericTypeDefinition() == openGenericInterface)
            {
                return implemented;
            }
        }

        return null;
    }

    [Localizable(false)]
    private static string UndefinedOrderMessage(Type valueType)
    {
        return $"Value type {valueType} is enumerable, but is neither a single-dimensional array, " +
            $"{nameof(IReadOnlyList<int>)}, {nameof(IReadOnlySet<int>)} nor {nameof(IReadOnlyDictionary<int, int>)}, so there is no telling whether its " +
            $"order carries meaning. Register an explicit comparer for {valueType} in {nameof(ExchangeValueComparerProvider)} instead of letting it be compared in enumeration order.";
    }
}
