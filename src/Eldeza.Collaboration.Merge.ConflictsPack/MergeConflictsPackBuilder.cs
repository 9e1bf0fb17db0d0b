using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Collaboration.Merge.Data;
using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.ConflictsPack;

/// <summary>
/// Gathers the conflicts the detectors of one pass found into one pack.
/// </summary>
internal sealed class MergeConflictsPackBuilder
{
    private readonly List<IMergeConflict> _conflicts = new();

    public void Add(IMergeConflict conflict)
    {
        Guard.ThrowIf.Argument.IsNull(conflict);

        _conflicts.Add(conflict);
    }

    /// <summary>
    /// False when no conflict was found: no pack is made then.
    /// </summary>
    public bool TryBuild(
        IConcurrentMergeConflictsResolver resolver,
        IConcurrentMergeConflictImplicitResolutionChecker implicitResolutionChecker,
        [MaybeNullWhen(false)] out MergeConflictsPackHandler conflictsPack)
    {
        Guard.ThrowIf.Argument.IsNull(resolver);
        Guard.ThrowIf.Argument.IsNull(implicitResolutionChecker);

        conflictsPack = _conflicts.Count == 0 ? null : new MergeConflictsPackHandler(_conflicts, resolver, implicitResolutionChecker);
        return conflictsPack is not null;
    }
}
