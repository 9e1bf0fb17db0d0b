/*
 * Drops entries whose operation is common to both branches, as judged by the merged operations.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Operations;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities;


internal static class MergedOperationsExtensions
{
    /// <summary>
    /// Removes operations from the dictionary which are common for both branches.
    /// </summary>
    public static void RemoveCommonOperations<TKey, TOperation>(this MergedOperations mergedOperations, Dictionary<TKey, OperationWithId<TOperation>> operationIds)
        where TOperation : Operation
    {
        Guard.ThrowIf.Argument.IsNull(operationIds);

        // Keys are collected first because removing entries while enumerating a Dictionary throws.
        var keysToRemove = new List<TKey>();

        foreach (var (key, operation) in operationIds)
        {
            // The check uses the operation's id, not the dictionary key.
            if (mergedOperations.IsCommon(operation.Id))
                keysToRemove.Add(key);
        }

        foreach (var key in keysToRemove)
            operationIds.Remove(key);
    }
}
