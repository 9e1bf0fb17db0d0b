/*
 * Compares and hashes read-only dictionaries for ValueEqualityComparer, which reaches this class
 * through reflection. Entries match by key and values compare through ValueEqualityComparer. The
 * hash adds up per-entry hashes, so enumeration order does not change it.
 */
using Prisarix.Common.Guard;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.ModelsRepository.DataProvider.EvaluableFields.EqualityComparer;

internal static class ReadOnlyDictionaryComparer
{
    public static bool EqualsDictionaries<TKey, TValue>
    (
        IReadOnlyDictionary<TKey, TValue>? left,
        IReadOnlyDictionary<TKey, TValue>? right
    )
    where TKey: notnull
    {
        // Runs before the reference check, so an unsupported key type throws even when the same
        // instance is passed twice.
        ThrowIfUnsupportedKeyType<TKey>();
        if (ReferenceEquals(left, right))
        return true;


        if (left is null || right is null)
        return false;


        if (left.Count != right.Count)
        return false;


        foreach (var (leftKey, leftValue) in left)
        {
            // Keys are looked up with right's key comparer. Because the counts are equal, finding
            // every left key in right with an equal value matches every entry.
            if (!right.TryGetValue(leftKey, out var rightValue) || !ValueEqualityComparer.Equals(leftValue, rightValue))
            return false;
        }


        return true;
    }

    public static int GetHashCodeDictionary<TKey, TValue>(IReadOnlyDictionary<TKey, TValue> dictionary)
    where TKey: notnull
    {
        ThrowIf.Argument.IsNull(dictionary);
        ThrowIfUnsupportedKeyType<TKey>();
        var hashCode = 0;
        // Keys are hashed with the dictionary's own key comparer when it is known and not the default one.
        var keyComparer = (dictionary as Dictionary<TKey, TValue>)?.Comparer;
        if (keyComparer == EqualityComparer<TKey>.Default)
        keyComparer = null;
        foreach (var (key, value) in dictionary)
        hashCode += (keyComparer is null ? ValueEqualityComparer.GetHashCode(key) : keyComparer.GetHashCode(key)) + ValueEqualityComparer.GetHashCode(value);


        return hashCode;
    }

    private static void ThrowIfUnsupportedKeyType<TKey>()
    {
        var keyType = typeof(TKey);
        // String keys pass although string is IEnumerable; other enumerable key types, such as
        // List<int>, fail the precondition.
        ThrowIf.Precondition.Failed(keyType == typeof(string) || !keyType.IsAssignableTo(typeof(IEnumerable)), "Can not handle IEnumerable");
    }
}
