/*
 * Decides whether two property transfer objects carry the same value. Type definition ids must
 * match in order; then a quick check on the raw values settles equal scalars or Guids. Otherwise
 * both values are resolved through the property provider and compared by a delegate chosen from
 * the left value's runtime type, built once per type by reflection and cached. Lists compare in
 * order (enum lists ignore order), sets by set equality and dictionaries by key lookup. Any other
 * value uses the default equality comparer. A type without value equality throws
 * NotSupportedException when its comparer is built.
 */
namespace Eldeza.Import.CommandHandlers;

using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Eldeza.IfcImport.Primitives;

internal sealed class ExportPropertyValueComparer
{
    /// <summary>
    /// Keyed only by the left value's runtime type; each comparer checks the right value's type
    /// itself. A factory that throws caches nothing, so the same type throws again on every call.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, Func<object, object, bool>> Comparers = new();
    /// <summary>
    /// Resolved once when the type is initialised; a name that finds no method throws
    /// MissingMethodException, which surfaces as a TypeInitializationException.
    /// </summary>
    private static readonly MethodInfo ScalarComparison = GetComparisonMethod(nameof(AreScalarValuesEqual));
    private static readonly MethodInfo ListComparison = GetComparisonMethod(nameof(AreListsEqual));
    private static readonly MethodInfo SetComparison = GetComparisonMethod(nameof(AreSetsEqual));
    private static readonly MethodInfo DictionaryComparison = GetComparisonMethod(nameof(AreDictionariesEqual));
    private readonly IConcurrentIfcPropertyProvider _propertyProvider;

    public ExportPropertyValueComparer(IConcurrentIfcPropertyProvider propertyProvider)
    {
        Guard.ThrowIf.Argument.IsNull(propertyProvider);
        _propertyProvider = propertyProvider;
    }

    public bool AreEqual(PropertyDataTransferObject left, PropertyDataTransferObject right)
    {
        Guard.ThrowIf.Argument.IsNull(left);
        Guard.ThrowIf.Argument.IsNull(right);

        // A null Guid sequence on either side gives false, even when both are null.
        if (left.DtoTypeDefinitionId.Guids is not { } leftTypeDefinitionIds ||
            right.DtoTypeDefinitionId.Guids is not { } rightTypeDefinitionIds ||
            !leftTypeDefinitionIds.SequenceEqual(rightTypeDefinitionIds))
        {
            return false;
        }

        // A mismatch here does not return false; it falls through to comparing the
        // provider-resolved values.
        if (left.DtoValue is IConvertible or Guid && Equals(left.DtoValue, right.DtoValue))
        {
            return true;
        }

        return AreValuesEqual(
            _propertyProvider.GetPropertyValue(left),
            _propertyProvider.GetPropertyValue(right));
    }

    private static MethodInfo GetComparisonMethod(string methodName) =>
        typeof(ExportPropertyValueComparer).GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Static) ??
        throw new MissingMethodException(methodName);

    private static bool AreValuesEqual(object left, object right)
    {
        var comparer = Comparers.GetOrAdd(left.GetType(), CreateComparer);
        return comparer(left, right);
    }

    /// <summary>
    /// Checks run in the order list, set, dictionary, then scalar. For example, a List&lt;int&gt;
    /// becomes AreListsEqual&lt;int&gt;, and a Dictionary&lt;string, double&gt; becomes
    /// AreDictionariesEqual&lt;string, double&gt;. A string implements none of the three
    /// interfaces, so it takes the scalar path through IEquatable&lt;string&gt;.
    /// </summary>
    private static Func<object, object, bool> CreateComparer(Type valueType)
    {
        var interfaces = valueType.GetInterfaces();
        if (TryCreateComparisonDelegate(ListComparison, typeof(IReadOnlyList<>), interfaces, out var comparer))
        {
            return comparer;
        }

        if (TryCreateComparisonDelegate(SetComparison, typeof(IReadOnlySet<>), interfaces, out comparer))
        {
            return comparer;
        }

        if (TryCreateComparisonDelegate(DictionaryComparison, typeof(IReadOnlyDictionary<,>), interfaces, out comparer))
        {
            return comparer;
        }

        EnsureValueEquality(valueType);

        return ScalarComparison
            .MakeGenericMethod(valueType)
            .CreateDelegate<Func<object, object, bool>>();
    }

    private static bool TryCreateComparisonDelegate(
        MethodInfo comparisonMethod,
        Type collectionType,
        Type[] interfaces,
        [MaybeNullWhen(returnValue: false)] out Func<object, object, bool> comparer)
    {
        // Only the first matching closed interface is used if a type implements the same generic
        // interface more than once.
        var collectionInterface = interfaces
            .FirstOrDefault(candidate => candidate.IsGenericType &&
                                         candidate.GetGenericTypeDefinition() == collectionType);
        if (collectionInterface is null)
        {
            comparer = null;
            return false;
        }

        var typeArguments = collectionInterface.GetGenericArguments();
        // Both key and value types of a dictionary must pass; a failure throws before any delegate
        // is made.
        foreach (var typeArgument in typeArguments)
        {
            EnsureValueEquality(typeArgument);
        }

        comparer = comparisonMethod
            .MakeGenericMethod(typeArguments)
            .CreateDelegate<Func<object, object, bool>>();
        return true;
    }

    /// <summary>
    /// Accepts enums and types implementing IEquatable of themselves, such as records. Otherwise it
    /// requires a public Equals(object) that overrides object's: a struct relying on
    /// ValueType.Equals or a class with no override is rejected.
    /// </summary>
    private static void EnsureValueEquality(Type valueType)
    {
        if (valueType.IsEnum ||
            typeof(IEquatable<>).MakeGenericType(valueType).IsAssignableFrom(valueType))
        {
            return;
        }

        var equals = valueType.GetMethod(nameof(object.Equals), new[] { typeof(object) });
        // GetBaseDefinition must reach object, so an Equals declared with new, which hides rather
        // than overrides, is rejected.
        if (equals is not null &&
            equals.DeclaringType != typeof(object) &&
            equals.DeclaringType != typeof(ValueType) &&
            equals.GetBaseDefinition().DeclaringType == typeof(object))
        {
            return;
        }

        throw new NotSupportedException($"Value equality is not supported for type '{valueType}'.");
    }

    private static bool AreScalarValuesEqual<T>(object left, object right)
    {
        // A right value of another type throws rather than returning false.
        if (right is not T rightValue)
        {
            throw new NotSupportedException($"Expected value type '{typeof(T)}', received '{right.GetType()}'.");
        }

        return EqualityComparer<T>.Default.Equals(
            (T)left,
            rightValue);
    }

    private static bool AreListsEqual<T>(object left, object right)
    {
        var leftValue = (IReadOnlyList<T>)left;

        if (right is not IReadOnlyList<T> rightValue)
        {
            throw new NotSupportedException($"Expected list type '{typeof(IReadOnlyList<T>)}', received '{right.GetType()}'.");
        }

        if (leftValue.Count != rightValue.Count)
        {
            return false;
        }

        // Enum lists are compared without regard to order; all other lists compare element by
        // element.
        if (typeof(T).IsEnum)
        {
            return AreEnumValuesEqual(leftValue, rightValue);
        }

        for (var index = 0; index < leftValue.Count; index++)
        {
            if (!EqualityComparer<T>.Default.Equals(leftValue[index], rightValue[index]))
            {
                return false;
            }
        }

        return true;
    }

    private static bool AreSetsEqual<T>(object left, object right)
    {
        var leftValue = (IReadOnlySet<T>)left;

        if (right is not IReadOnlySet<T> rightValue)
        {
            throw new NotSupportedException($"Expected set type '{typeof(IReadOnlySet<T>)}', received '{right.GetType()}'.");
        }

        // The count check is a cheap early reject before SetEquals walks the elements.
        return leftValue.Count == rightValue.Count && leftValue.SetEquals(rightValue);
    }

    private static bool AreDictionariesEqual<TKey, TValue>(object left, object right)
        where TKey : notnull
    {
        var leftValue = (IReadOnlyDictionary<TKey, TValue>)left;

        if (right is not IReadOnlyDictionary<TKey, TValue> rightValue)
        {
            throw new NotSupportedException(
                $"Expected dictionary type '{typeof(IReadOnlyDictionary<TKey, TValue>)}', received '{right.GetType()}'.");
        }

        if (leftValue.Count != rightValue.Count)
        {
            return false;
        }

        // Since the counts are equal, each left key being found in right with an equal value is
        // enough.
        foreach (var (key, value) in leftValue)
        {
            if (!rightValue.TryGetValue(key, out var rightItem) ||
                !EqualityComparer<TValue>.Default.Equals(value, rightItem))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Treats both lists as sets of defined enum members. [A, B] against [B, A] is true. [A, A]
    /// against [A, A] is false because the second A fails Add. A value not defined on the enum also
    /// gives false.
    /// </summary>
    private static bool AreEnumValuesEqual<T>(
        IReadOnlyList<T> left,
        IReadOnlyList<T> right)
    {
        var leftValues = new HashSet<T>();

        foreach (var value in left)
        {
            if (!Enum.IsDefined(typeof(T), value!) || !leftValues.Add(value))
            {
                return false;
            }
        }

        foreach (var value in right)
        {
            // Each right value must remove a distinct left entry, so [A, B] against [A, A] fails
            // on the second A.
            if (!leftValues.Remove(value))
            {
                return false;
            }
        }

        return leftValues.Count == 0;
    }
}
