using System.Collections.Generic;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;

namespace Eldeza.Collaboration.Merge;

/// <summary>
/// Finds the conflicts of one category between the merged branches' operations.
/// </summary>
internal interface IConcurrentMergedTransactionsConflictDetector
{
    /// <summary>
    /// The category of the conflicts found; categories are checked in their declared order.
    /// </summary>
    MergeConflictsCategory Order { get; }

    IEnumerable<IMergeConflict> Detect(MergeSessionConfiguration sessionConfiguration, IMergeRepositoryReadAccess readAccess);
}
