/*
 * Turns the local commit history into row representations for a commit graph: one row per local
 * commit plus an initial row for the empty commit. The constructor indexes branches by id and
 * gives every commit a fixed line position, with the empty commit at 0 and local commits following
 * their natural order from 1. BuildRepresentations creates the rows in that same order, passes
 * them to ConnectCommitsToParents, and then reverses them. ExtendLine and ConnectSecondParents
 * edit a row's GraphLines list of BranchSegment values in place. They keep segment positions,
 * CommitLinePosition and PreMergeLeafEndPosition in step with each other.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.StructLinq;
using Resources_Strings = Eldeza.Collaboration.Visualization.Resources.Strings;

namespace Eldeza.Collaboration.Visualization;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed partial class ConcurrentCommitsTreeBuilder : IConcurrentCommitsTreeBuilder
{
    private readonly IConcurrentCommitRepresentationCreator _commitRepresentationCreator;

    private readonly CommitsCollection _commitsCollection;

    /// <summary>
    /// Line position for each commit id, built once at construction, so commits added to the
    /// provider later have no entry here.
    /// </summary>
    private readonly ConstantDictionary<CommitId, int> _commitLinePositions;

    /// <summary>
    /// Branches keyed by id, used to look up each commit's branch name and handed to every created
    /// representation.
    /// </summary>
    private readonly ConstantDictionary<BranchId, Branch> _branches;

    public ConcurrentCommitsTreeBuilder(ConstantList<Branch> branches,
                                        CommitsCollection commitsCollection,
                                        IConcurrentCommitRepresentationCreator commitRepresentationCreator)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(branches.IsValid, nameof(branches));
        Guard.ThrowIf.Argument.IsNull(commitsCollection, nameof(commitsCollection));
        Guard.ThrowIf.Argument.IsNull(commitRepresentationCreator, nameof(commitRepresentationCreator));

        _branches = branches.ToConstantDictionary(branch => branch.Id);
        _commitsCollection = commitsCollection;
        _commitRepresentationCreator = commitRepresentationCreator;
        // Positions come from the same natural order that
        // CreateCommitRepresentationsWithoutConnections uses, so a commit's position equals its
        // index in the unreversed row list.
        _commitLinePositions = CreateCommitsLinePositions(_commitsCollection.LocalCommitsProvider.GetCommitsInNaturalOrder());

    }

    public IReadOnlyList<CommitRepresentation> BuildRepresentations(CommitId activeCommitId, ICommitContextMenuCommandsProvider contextMenuCommandsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(contextMenuCommandsProvider, nameof(contextMenuCommandsProvider));
        Guard.ThrowIf.Argument.IsNull(activeCommitId, nameof(activeCommitId));

        // Index 0 holds the initial-commit row, and index i + 1 holds the i-th local commit in
        // natural order.
        var commitRepresentationsWithoutConnections = CreateCommitRepresentationsWithoutConnections(activeCommitId, contextMenuCommandsProvider);

        ConnectCommitsToParents(commitRepresentationsWithoutConnections);
        // Reversal happens after connecting, so the connection step sees the initial row first,
        // while the caller gets it last.
        commitRepresentationsWithoutConnections.Reverse();

        return commitRepresentationsWithoutConnections;
    }

    /// <summary>
    /// Adds a merged-branch segment for each pending merge leaf. A PreMergeLeafEndPosition of -1
    /// marks a row with no leaf. Otherwise the following row is treated as the merge commit, and it
    /// gets a segment from the leaf position to its own commit line. The segment carries the branch
    /// of that commit's second parent, which must not be null.
    /// </summary>
    private void ConnectSecondParents(IReadOnlyList<CommitRepresentation> representations)
    {
        for (var i = 0; i < representations.Count; i++)
        {
            var connectionRowPosition = representations[i].PreMergeLeafEndPosition;
            if (connectionRowPosition == -1)
                continue;

            var child = representations[i + 1];
            var childCommit = _commitsCollection.LocalCommitsProvider.GetCommit(child.CommitId);
            var secondParentId = childCommit.SecondParentId;

            Guard.ThrowIf.Variable.IsNull(secondParentId, nameof(secondParentId));

            var mergedBranchLine = new BranchSegment
                                   {
                                       StartPosition = connectionRowPosition,
                                       EndPosition = child.CommitLinePosition,
                                       BranchId = _commitsCollection.LocalCommitsProvider.GetCommit(secondParentId).BranchId
                                   };

            child.GraphLines.Add(mergedBranchLine);
        }
    }

    /// <summary>
    /// Inserts a segment for branchId into the row's GraphLines, shifts the segments after it, and
    /// returns the insertion index, which is also the new segment's end position. The slot is just
    /// right of the last segment that starts at or before parentDepth - 1, or 0 if there is none.
    /// Example with (start,end) segments (0,0),(1,1),(2,2) and parentDepth 2: basePoint is 1, the
    /// intersector is (1,1), and the index is 2. The segment (2,2) is inserted there, and the old
    /// (2,2) becomes (3,3) when neither flag is set.
    /// </summary>
    private int ExtendLine(CommitRepresentation representation,
                           BranchId branchId,
                           int parentDepth,
                           bool isFirstLine,
                           bool isLastLine)
    {
        var graphLines = representation.GraphLines;
        var intersector = FindMostRightIntersector(graphLines, parentDepth - 1);
        var nextLineIndex = intersector is null ? 0 : intersector.Value.EndPosition + 1;

        // The commit dot moves right when the new line lands at or before it, unless this is the
        // last line.
        if (representation.CommitLinePosition >= nextLineIndex && !isLastLine)
            representation.CommitLinePosition++;

        graphLines.Insert(nextLineIndex,
                          new BranchSegment
                          {
                              StartPosition = parentDepth,
                              EndPosition = nextLineIndex,
                              BranchId = branchId
                          });

        var invalidatedPreMergeLeafEndPosition = false;

        for (var i = nextLineIndex + 1; i < graphLines.Count; i++)
        {
            var line = graphLines[i];
            var startPosition = line.StartPosition;
            var endPosition = line.EndPosition;

            // Starts shift right unless isFirstLine is set, and ends shift right unless isLastLine
            // is set; an end is compared with the merge leaf position before it moves.
            if (!isFirstLine) startPosition++;
            if (!isLastLine)
            {
                if (endPosition == representation.PreMergeLeafEndPosition)
                    invalidatedPreMergeLeafEndPosition = true;
                endPosition++;
            }

            // BranchSegment is a value type, so a rebuilt value is written back into the list.
            graphLines[i] = new BranchSegment
                            {
                                StartPosition = startPosition,
                                EndPosition = endPosition,
                                BranchId = graphLines[i].BranchId
                            };
        }

        // The merge leaf position moves one step when its segment end was shifted.
        if (invalidatedPreMergeLeafEndPosition)
            representation.PreMergeLeafEndPosition += 1;

        return nextLineIndex;
    }

    /// <summary>
    /// Scans from the end and returns the last segment whose StartPosition is at or before
    /// basePoint, or null when none qualifies or the list is empty.
    /// </summary>
    private static BranchSegment? FindMostRightIntersector(IReadOnlyList<BranchSegment> segments, int basePoint)
    {
        for (var i = segments.Count - 1; i >= 0; i--)
        {
            var segment = segments[i];
            if (segment.StartPosition <= basePoint)
                return segment;
        }
        return null;
    }

    /// <summary>
    /// Maps the empty commit to 0 and the commit at index i to i + 1; for commits A, B, C this
    /// gives empty 0, A 1, B 2, C 3.
    /// </summary>
    private static ConstantDictionary<CommitId, int> CreateCommitsLinePositions(ReadOnlyList<Commit> commits)
    {
            var linePositionsBuilder = ConstantDictionary.CreateBuilder<CommitId, int>(/* Commits + empty commit */ capacity: 1 + commits.Count);

            linePositionsBuilder.Add(CommitId.EmptyId, 0);
            for (int i = 0; i < commits.Count; i++)
            {
                var linePosition = i + 1; /* Shift position, since we have an empty commit, described above */
                linePositionsBuilder.Add(commits[i].Id, linePosition);
            }

            return linePositionsBuilder.MoveToConstant();
        }

    /// <summary>
    /// Builds the initial row at index 0 followed by one row per local commit, all without graph
    /// segments.
    /// </summary>
    private List<CommitRepresentation> CreateCommitRepresentationsWithoutConnections(CommitId activeCommitId,
                                                                                     ICommitContextMenuCommandsProvider contextMenuCommandsProvider)
    {
            // The projection is lazy, so the creator runs for each commit only while the foreach
            // below enumerates it.
            StructEnumerable<CommitRepresentation, Prisarix.StructLinq.Enumerators.SelectEnumerator<Commit, CommitRepresentation, List<Commit>.Enumerator>> commitRepresentationEnumerable = _commitsCollection.LocalCommitsProvider.GetCommitsInNaturalOrder().Select(commit =>
            {
                return _commitRepresentationCreator.Create(commit.Id,
                                                           commit.BranchId,
                                                           commit.Message,
                                                           _branches[commit.BranchId].BranchName,
                                                           commit.TransactionsIds.Count,
                                                           commit.Id.Equals(activeCommitId),
                                                           GetRealCommitStatus(commit.Id),
                                                           _commitsCollection,
                                                           _branches,
                                                           contextMenuCommandsProvider);
            });

            // The initial row has no branch, an empty branch name, no transactions and Special
            // status, and it is active only when activeCommitId is the empty id.
            CommitRepresentation initialRepresentation = _commitRepresentationCreator.Create(CommitId.EmptyId,
                                                                                          null,
                                                                                          Resources_Strings.InitialCommit,
                                                                                          string.Empty,
                                                                                          0,
                                                                                          activeCommitId.Equals(CommitId.EmptyId),
                                                                                          CommitStatus.Special,
                                                                                          _commitsCollection,
                                                                                          _branches,
                                                                                          contextMenuCommandsProvider);
            // Capacity covers every local commit plus the initial row.
            var result = new List<CommitRepresentation>(1 + _commitsCollection.LocalCommitsProvider.GetCommitsInNaturalOrder().Count) {initialRepresentation};
            foreach (CommitRepresentation commitRepresentation in commitRepresentationEnumerable)
            {
                result.Add(commitRepresentation);
            }

            return result;
        }

    /// <summary>
    /// A commit is Published when the server commit set contains its id, and Local otherwise.
    /// </summary>
    private CommitStatus GetRealCommitStatus(CommitId commitId)
    {
        return _commitsCollection.ServerCommits.Contains(commitId) ? CommitStatus.Published : CommitStatus.Local;
    }
}
