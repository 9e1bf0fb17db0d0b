using Eldeza.Collaboration.Merge.Data;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// Finds the conflicts of type <typeparamref name="TConflict"/> between the merged branches' operations.
/// </summary>
internal interface IConcurrentMergedTransactionsConflictDetector<TConflict> : IConcurrentMergedTransactionsConflictDetector
    where TConflict : IMergeConflict
{
}
