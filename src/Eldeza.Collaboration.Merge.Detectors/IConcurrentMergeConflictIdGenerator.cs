using Eldeza.Collaboration.Merge.Data;

namespace Eldeza.Collaboration.Merge.Detectors;

/// <summary>
/// Gives the conflicts a merge session detects their ids.
/// </summary>
internal interface IConcurrentMergeConflictIdGenerator
{
    /// <summary>
    /// Returns an id no conflict of the session has had yet.
    /// </summary>
    MergeConflictId Generate();
}
