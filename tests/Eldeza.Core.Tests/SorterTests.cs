/*
 * Sorts items by an XML ordering file through a MenuSorter subclass and checks both the order
 * returned and what is saved back to the file. Each test writes its own file at a unique temporary
 * path, and Dispose deletes it.
 */
using System;
using System.IO;
using System.Linq;
using Eldeza.Sorter;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The sorter by ordering file (Eldeza.Sorter) over the XML ordering storage, as a menu's sorter derives from it.
/// </summary>
public sealed class SorterTests : IDisposable
{
    private readonly string _file = Path.Combine(Path.GetTempPath(), "eldeza-ordering-" + Guid.NewGuid().ToString("N") + ".xml");

    [Fact]
    public void Items_follow_the_file_and_a_new_item_joins_its_group_and_is_saved()
    {
        // The file lists B inside the Ducts group, then A outside any group.
        File.WriteAllText(_file, "<Items><Group Name=\"Ducts\"><Item>B</Item></Group><Item>A</Item></Items>");

        var sorted = Sort("A", "B", "C");

        // B keeps its place in Ducts; C is not in the file, but its group selector gives Ducts, so
        // it is placed right after B, and A follows as in the file.
        Assert.Equal(new[] { ("B", "Ducts"), ("C", "Ducts"), ("A", null) }, sorted);
        var saved = new ConcurrentMenuGroupedOrderingStorage(_file).LoadEntries().Select(e => (e.Name, e.Group));
        // Reloading the file gives the same pairs, so the new item was saved at its place.
        Assert.Equal(sorted, saved);
    }

    [Fact]
    public void A_file_of_wrong_markup_leaves_the_items_in_their_order()
    {
        // Markup the storage does not expect: the input order is returned unchanged and no item
        // gets a group.
        File.WriteAllText(_file, "<Items><Menu>B</Menu></Items>");

        Assert.Equal(new[] { ("A", (string?)null), ("B", null) }, Sort("A", "B"));
    }

    public void Dispose() => File.Delete(_file);

    private (string, string?)[] Sort(params string[] items) =>
        new MenuSorter(new ConcurrentMenuGroupedOrderingStorage(_file))
            .SortWithGroups(items.ToReadOnly())
            .AsEnumerable()
            .Select(i => (i.Item, i.Group))
            .ToArray();

    private sealed class MenuSorter(IConcurrentMenuGroupedOrderingStorage storage)
        : ConcurrentSorterByOrderingFile<string>(storage, new SilentLogger(), item => item, item => item == "C" ? "Ducts" : null);

    private sealed class SilentLogger : ILogger
    {
        public void Log(LogEventLevel level, string message) => Log(level, message, Array.Empty<object>());

        public void Log<T>(LogEventLevel level, string format, T parameter) => Log(level, format, new object?[] { parameter });

        public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) => Log(level, format, new object?[] { parameter1, parameter2 });

        public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) =>
            Log(level, format, new object?[] { parameter1, parameter2, parameter3 });

        public void Log(LogEventLevel level, string format, params object?[] parameters)
        {
            // The sorter's warnings are not what these tests look at.
        }
    }
}
