/*
 * Reorders the selected rows of a specification in one direction, either as whole chapters within
 * the chapter order or as groups within their own chapter. For each set of selected positions, the
 * injected NewIndexGetter proposes a target, and GetIndicesMovingData keeps only targets that are
 * in range, change position and keep the selected rows in their relative order. CanMove only
 * checks whether such a move exists. Move applies the moves to the passed lists in place and then
 * numbers every instance by its group's flat position.
 */
using System.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Extensions;

namespace Eldeza.Specification.Visualization.ViewModel.RowMovingStrategies;

internal sealed class RowMovingStrategy : IRowMovingStrategy
{
    /// <summary>
    /// Static and shared because it holds no state; matching chapters by Id puts every selected
    /// group of the same chapter into one bucket.
    /// </summary>
    private static readonly SpecificationChapterEqualityComparer SpecificationChapterEqualityComparer = new();
    private readonly NewIndexGetter _newIndexGetter;

    /// <summary>
    /// True processes selected indices from smallest to largest and requires each target to lie
    /// after the previous row's final index; false does the reverse.
    /// </summary>
    private readonly bool _upDirection;

    public RowMovingStrategy(bool upDirection, NewIndexGetter newIndexGetter)
    {
        Guard.ThrowIf.Argument.IsNull(newIndexGetter, nameof(newIndexGetter));

        _upDirection = upDirection;
        _newIndexGetter = newIndexGetter;
    }

    public bool CanMove(IReadOnlyList<DataRowView> dataRows,
        IReadOnlyDictionary<DataRow, SpecificationChapter> chapters, List<SpecificationChapter> specificationOrder,
        IReadOnlyDictionary<DataRow, SpecificationGroup> groups,
        IReadOnlyDictionary<SpecificationGroup, SpecificationChapter> groupChapters)
    {
        Guard.ThrowIf.Argument.IsNull(dataRows, nameof(dataRows));
        Guard.ThrowIf.Argument.IsNull(chapters, nameof(chapters));
        Guard.ThrowIf.Argument.IsNull(specificationOrder, nameof(specificationOrder));
        Guard.ThrowIf.Argument.IsNull(groups, nameof(groups));
        Guard.ThrowIf.Argument.IsNull(groupChapters, nameof(groupChapters));

        // Runs the same computation as Move but changes no list.
        return GetChaptersIndicesMovingData(dataRows, chapters, specificationOrder).Any() ||
               GetGroupIndicesMovingData(dataRows, groups, groupChapters).Any();
    }

    public IReadOnlyDictionary<InstanceId, int> Move(IReadOnlyList<DataRowView> dataRows,
        IReadOnlyDictionary<DataRow, SpecificationChapter> chapters, List<SpecificationChapter> specificationOrder,
        IReadOnlyDictionary<DataRow, SpecificationGroup> groups,
        IReadOnlyDictionary<SpecificationGroup, SpecificationChapter> groupChapters)
    {
        Guard.ThrowIf.Argument.IsNull(groupChapters, nameof(groupChapters));
        Guard.ThrowIf.Argument.IsNull(groups, nameof(groups));
        Guard.ThrowIf.Argument.IsNull(specificationOrder, nameof(specificationOrder));
        Guard.ThrowIf.Argument.IsNull(chapters, nameof(chapters));
        Guard.ThrowIf.Argument.IsNull(dataRows, nameof(dataRows));

        // Pairs are applied in the order they were produced, and each RemoveAt/Insert acts on the
        // list as already changed by the earlier pairs.
        foreach (var (oldIndex, newIndex) in GetChaptersIndicesMovingData(dataRows, chapters, specificationOrder))
        {
            Move(specificationOrder, oldIndex, newIndex);
        }

        // Group moves only reorder a chapter's own SpecificationGroups list, so the chapter
        // reordering above does not shift them.
        foreach (var (chapter, (oldIndex, newIndex)) in GetGroupIndicesMovingData(dataRows, groups, groupChapters))
        {
            Move(chapter.SpecificationGroups, oldIndex, newIndex);
        }

        var ids = new Dictionary<InstanceId, int>();
        // Flattening follows the updated chapter order, so a group's index counts every group in
        // earlier chapters: with chapters of 2 and 3 groups, the second chapter's first group gets
        // 2.
        var orderedGroups = specificationOrder.SelectMany(c => c.SpecificationGroups).ToList();
        for (var groupIndex = 0; groupIndex < orderedGroups.Count; groupIndex++)
        {
            var specificationGroup = orderedGroups[groupIndex];
            foreach (var instanceId in specificationGroup.Ids)
            {
                // Add throws if one instance id appears in more than one group.
                ids.Add(instanceId, groupIndex);
            }
        }

        return ids;
    }

    private IReadOnlyList<(int, int)> GetChaptersIndicesMovingData(IReadOnlyList<DataRowView> dataRows,
        IReadOnlyDictionary<DataRow, SpecificationChapter> chapters, List<SpecificationChapter> specificationOrder)
    {
        var originalIndices = new List<int>();

        foreach (var dataRowView in dataRows)
        {
            // Rows without a chapter entry are skipped here; GetGroupIndicesMovingData handles
            // rows that map to groups.
            if (!chapters.TryGetValue(dataRowView.Row, out var chapter))
            {
                continue;
            }

            var oldIndex = specificationOrder.IndexOf(chapter);
            // A mapped chapter must be present in specificationOrder; IndexOf uses the list's
            // default equality, not the Id comparer.
            Guard.ThrowIf.Precondition.Failed(oldIndex >= 0, "indexOf >=0");
            originalIndices.Add(oldIndex);
        }

        return GetIndicesMovingData(originalIndices, specificationOrder.Count);
    }

    private IReadOnlyList<(SpecificationChapter, (int, int))> GetGroupIndicesMovingData(
        IReadOnlyList<DataRowView> dataRows, IReadOnlyDictionary<DataRow, SpecificationGroup> groups,
        IReadOnlyDictionary<SpecificationGroup, SpecificationChapter> groupChapters)
    {
        var result = new List<(SpecificationChapter, (int, int))>();
        // Selected groups are bucketed per chapter because a target index is only meaningful
        // inside one chapter's group list.
        var chaptersWithOriginalIndices = new Dictionary<SpecificationChapter, List<int>>(
            SpecificationChapterEqualityComparer);
        foreach (var dataRowView in dataRows)
        {
            if (!groups.TryGetValue(dataRowView.Row, out var group))
            {
                continue;
            }

            // The indexer throws KeyNotFoundException when a selected group has no chapter entry.
            var chapter = groupChapters[group];
            var oldIndex = chapter.SpecificationGroups.IndexOf(group);
            Guard.ThrowIf.Precondition.Failed(oldIndex >= 0, "indexOf >=0");

            if (chaptersWithOriginalIndices.TryGetValue(chapter, out var indices))
            {
                indices.Add(oldIndex);
            }
            else
            {
                chaptersWithOriginalIndices.Add(chapter, new List<int> { oldIndex });
            }
        }

        foreach (var (chapter, originalIndices) in chaptersWithOriginalIndices)
        {
            var groups2 = chapter.SpecificationGroups;
            // Each chapter is computed separately with its own group count, so the offset passed
            // to the getter restarts at 0 for every chapter.
            foreach (var (oldIndex, newIndex) in GetIndicesMovingData(originalIndices, groups2.Count))
            {
                result.Add((chapter, (oldIndex, newIndex)));
            }
        }

        return result;
    }

    /// <summary>
    /// newIndex addresses the list after the removal, so inserting at the former Count - 1 appends
    /// at the end.
    /// </summary>
    private static void Move<T>(List<T> sourceItems, int oldIndex, int newIndex)
    {
        var temp = sourceItems[oldIndex];
        sourceItems.RemoveAt(oldIndex);
        sourceItems.Insert(newIndex, temp);
    }

    /// <summary>
    /// indices are positions in a list of maxIndex items. Only rows that actually move produce
    /// (old, new) pairs; rows that cannot move become pending and act as fixed obstacles for the
    /// rows after them.
    /// </summary>
    private List<(int, int)> GetIndicesMovingData(IReadOnlyList<int> indices, int maxIndex)
    {
        List<(int, int)> newIndices = new();
        if (indices.IsEmpty())
        {
            return newIndices;
        }

        var pendingIndices = new HashSet<int>();
        var offset = 0;
        int? lastIndex = null;
        // The sort order decides which row claims its target first.
        foreach (var oldIndex in _upDirection ? indices.OrderBy(i => i) : indices.OrderByDescending(i => i))
        {
            // The getter receives the last valid index (Count - 1) and a counter of rows already
            // processed, including rows that stay in place.
            var newIndex = _newIndexGetter(oldIndex, maxIndex - 1, offset++);
            // Worked example with a getter returning oldIndex - 1, _upDirection true and selected
            // indices 0 and 2: index 0 gets -1, so it stays pending with lastIndex 0; index 2 gets
            // 1, which is in range, differs from 2 and is greater than 0, so (2, 1) is returned.
            // For indices 0 and 1, index 1 gets 0, which is not greater than lastIndex 0, so
            // nothing moves.
            if (newIndex >= 0 && newIndex != oldIndex && newIndex < maxIndex && IsRelativePositionSaved(lastIndex, newIndex))
            {
                // A target already held by a row that stayed blocks this row as well, so this row
                // also stays and becomes an obstacle.
                if (pendingIndices.Contains(newIndex))
                {
                    pendingIndices.Add(oldIndex);
                    lastIndex = oldIndex;
                }
                else
                {
                    newIndices.Add((oldIndex, newIndex));
                    lastIndex = newIndex;
                }
            }
            else
            {
                // Using the old index as lastIndex means the rows that follow can only land beyond
                // a row that did not move.
                pendingIndices.Add(oldIndex);
                lastIndex = oldIndex;
            }
        }

        return newIndices;
    }

    /// <summary>
    /// The target must lie strictly past the previous row's final position in processing order, so
    /// selected rows keep their order and never share a target; the first row always passes.
    /// </summary>
    private bool IsRelativePositionSaved(int? lastIndex, int index)
    {
        if (!lastIndex.HasValue)
        {
            return true;
        }

        return _upDirection ? index > lastIndex : lastIndex > index;
    }
}

/// <summary>
/// oldIndex is the current position, maxIndex the last valid index, and offset the number of
/// selected rows already processed in the same list.
/// </summary>
internal delegate int NewIndexGetter(int oldIndex, int maxIndex, int offset);
