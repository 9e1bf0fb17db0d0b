/*
 * Pairs an immutable list of merge conflicts with the one category they share.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Collaboration.Merge.Data;

public readonly record struct MergeConflictsOfSameCategory(
    ConstantList<IMergeConflict> Conflicts,
    MergeConflictsCategory Category);
