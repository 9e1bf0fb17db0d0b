/*
 * Trims two branch dictionaries so that each keeps only the keys the other branch lacks, minus any
 * operations common to both branches.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Operations;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities;


internal static class CollectionsHelper
{
    public static void RemoveDuplicatingKeysAndOperationsCommonForBothBranches<TKey, TOperation>(Dictionary<TKey, OperationWithId<TOperation>> localDictionary, Dictionary<TKey, OperationWithId<TOperation>> otherDictionary, MergedOperations mergedOperations)
        where TOperation : Operation
    {
        Guard.ThrowIf.Argument.IsNull(localDictionary);
        Guard.ThrowIf.Argument.IsNull(otherDictionary);

        // Keys found in both dictionaries are dropped first, and then common operations are
        // removed from each side separately.
        RemoveDuplicatingKeys(localDictionary, otherDictionary);
        mergedOperations.RemoveCommonOperations(localDictionary);
        mergedOperations.RemoveCommonOperations(otherDictionary);
    }

    /// <summary>
    /// Removes every key present in both dictionaries from both. For example, left {a, b} and right
    /// {b, c} become left {a} and right {c}.
    /// </summary>
    static void RemoveDuplicatingKeys<TKey, TValue>(Dictionary<TKey, TValue> leftDictionary, Dictionary<TKey, TValue> rightDictionary)
    {
        var keysToRemove = new List<TKey>();

        foreach (var key in leftDictionary.Keys)
        {
            if (rightDictionary.Remove(key))
                keysToRemove.Add(key);
        }

        // Left is removed from only after its enumeration ends, because changing a Dictionary
        // while enumerating it throws.
        foreach (var key in keysToRemove)
            leftDictionary.Remove(key);
    }
}
