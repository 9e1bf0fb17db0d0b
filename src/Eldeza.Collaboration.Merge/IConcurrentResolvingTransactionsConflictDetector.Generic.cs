using Eldeza.Collaboration.Merge.Data;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// Finds the conflicts of type <typeparamref name="TConflict"/> that transactions made while resolving brought in.
/// </summary>
internal interface IConcurrentResolvingTransactionsConflictDetector<TConflict> : IConcurrentResolvingTransactionsConflictDetector
    where TConflict : IMergeConflict
{
}
