using System.Collections.Generic;
using Eldeza.Collaboration.VCS;

namespace Eldeza.Collaboration.Visualization;

internal sealed partial class ConcurrentCommitsTreeBuilder
{
    /// <summary>
    /// Rows are oldest first, row index = line position. Each commit's line runs from its parent's row up to
    /// its own row, where it places the commit dot; a merge commit's second parent line runs up to the row
    /// before it (its merge leaf) and is joined to it by ConnectSecondParents.
    /// </summary>
    private void ConnectCommitsToParents(List<CommitRepresentation> representations)
    {
        for (var i = 1; i < representations.Count; i++)
        {
            var representation = representations[i];
            var commit = _commitsCollection.LocalCommitsProvider.GetCommit(representation.CommitId);

            var parentRow = _commitLinePositions[commit.ParentId];
            var depth = representations[parentRow].CommitLinePosition;
            for (var row = parentRow + 1; row <= i; row++)
                depth = ExtendLine(representations[row], commit.BranchId, depth, row == parentRow + 1, row == i);
            representation.CommitLinePosition = depth;

            if (commit.SecondParentId is null)
                continue;

            var secondParentRow = _commitLinePositions[commit.SecondParentId];
            var leafDepth = representations[secondParentRow].CommitLinePosition;
            var secondParentBranchId = _commitsCollection.LocalCommitsProvider.GetCommit(commit.SecondParentId).BranchId;
            for (var row = secondParentRow + 1; row < i; row++)
                leafDepth = ExtendLine(representations[row], secondParentBranchId, leafDepth, row == secondParentRow + 1, false);
            representations[i - 1].PreMergeLeafEndPosition = leafDepth;
        }

        ConnectSecondParents(representations);
    }
}
