using System.Diagnostics.CodeAnalysis;
using Eldeza.Collaboration.Merge.Data.Conflicts.OverlappingOperations;
using Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;

namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations;

/// <summary>
/// Detects the conflict of a local and an other operation of the given types that overlap.
/// </summary>
internal interface IConcurrentOverlappingOperationsConflictDetector
{
    /// <summary>
    /// The type of the local branch's operation this detector examines.
    /// </summary>
    Type LocalOperationType { get; }

    /// <summary>
    /// The type of the other branch's operation this detector examines.
    /// </summary>
    Type OtherOperationType { get; }

    /// <summary>
    /// Returns whether the two overlapping operations conflict, and the conflict if so.
    /// </summary>
    bool TryDetect(OperationsMergeConflict operations, OperationsMergeResult operationsMergeResult, [MaybeNullWhen(false)] out IOverlappingOperationsConflict conflict);
}
