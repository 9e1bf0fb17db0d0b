/*
 * Tests the row moving strategies on a table of three group rows in one chapter. It first moves
 * the first row down, then moves the last row to the top. Each move result maps every instance id
 * to its new position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Specification.Visualization.ViewModel;
using Eldeza.Specification.Visualization.ViewModel.RowMovingStrategies;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Specification.Visualization: the specification's row moving (the view model's move down and move to the top strategies) and the order it
/// sends for the moved groups.
/// </summary>
public sealed class SpecificationVisualizationTests
{
    /// <summary>
    /// A random instance id; each group holds exactly one.
    /// </summary>
    private static InstanceId Id() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    [Fact]
    public void MovingGroupRowsReordersTheGroupsOfTheirChapter()
    {
        var table = new DataTable();
        var chapter = new SpecificationChapter("chapter");
        var groups = new Dictionary<DataRow, SpecificationGroup>();
        var groupChapters = new Dictionary<SpecificationGroup, SpecificationChapter>();
        var ids = new List<InstanceId>();
        for (var i = 0; i < 3; i++)
        {
            ids.Add(Id());
            var group = new SpecificationGroup(new[] { ids[i] });
            chapter.SpecificationGroups.Add(group);
            // Each added row is mapped to its group, and each group to the single chapter.
            groups.Add(table.Rows.Add(), group);
            groupChapters.Add(group, chapter);
        }

        var order = new List<SpecificationChapter> { chapter };
        // Moves a row one place down: its new index is the old index plus one.
        var down = new RowMovingStrategy(upDirection: false, newIndexGetter: (oldIndex, _, _) => oldIndex + 1);
        var first = new[] { table.DefaultView[0] };
        // The empty map means no row is mapped to a chapter; only the group map is filled.
        Assert.True(down.CanMove(first, new Dictionary<DataRow, SpecificationChapter>(), order, groups, groupChapters));
        var moved = down.Move(first, new Dictionary<DataRow, SpecificationChapter>(), order, groups, groupChapters);
        // Group 0 moves to index 1 and group 1 takes index 0, giving positions [1, 0, 2].
        Assert.Equal(new[] { 1, 0, 2 }, ids.Select(id => moved[id]));

        // The last row cannot move further down; the top strategy stacks the selected rows from the top.
        var last = new[] { table.DefaultView[2] };
        Assert.False(down.CanMove(last, new Dictionary<DataRow, SpecificationChapter>(), order, groups, groupChapters));
        var top = new RowMovingStrategy(upDirection: true, newIndexGetter: (_, _, offset) => offset);
        // The expected [2, 1, 0] follows from the order left by the first move, [g1, g0, g2]: g2
        // goes to offset 0, giving [g2, g1, g0].
        moved = top.Move(last, new Dictionary<DataRow, SpecificationChapter>(), order, groups, groupChapters);
        Assert.Equal(new[] { 2, 1, 0 }, ids.Select(id => moved[id]));
    }
}
