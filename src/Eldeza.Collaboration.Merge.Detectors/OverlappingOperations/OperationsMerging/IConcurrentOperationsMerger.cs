using Eldeza.Collaboration.Merge.Operations;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;

/// <summary>
/// Pairs the overlapping operations of the merged branches.
/// </summary>
internal interface IConcurrentOperationsMerger
{
    /// <summary>
    /// Returns the pairs of the two branches' last operations that overlap, with each branch's map
    /// of an operation to the previous one it overlaps.
    /// </summary>
    OperationsMergeResult Merge(MergedOperations mergedOperations);
}
