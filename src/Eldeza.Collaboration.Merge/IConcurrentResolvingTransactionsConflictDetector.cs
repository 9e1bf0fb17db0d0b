using System.Collections.Generic;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// Finds the conflicts that transactions made while resolving brought in.
/// </summary>
internal interface IConcurrentResolvingTransactionsConflictDetector
{
    IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration, IMergeRepositoryReadAccess readAccess, ReadOnlyList<Transaction> newResolvingTransactions);
}
