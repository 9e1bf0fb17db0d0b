/*
 * Decides the order and grouping of command builders and keeps that order in
 * CadContextMenuOrder.xml under the local app data folder. When the file exists, the builders it
 * names come first, in file order and with the file's group, and builders it does not name are
 * appended with their own group. When the file is absent, builders keep dictionary order with
 * their own group. After any change, members of each group are pulled together at the place of the
 * group's first member and the result is saved. On any exception the message is logged and
 * unsorted dictionary order is returned.
 */
using System.Collections.Generic;
using Eldeza.Application;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Container;
using Eldeza.Sorter;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.Logging;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using System;
using System.IO;

namespace Eldeza.CadContextMenu;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
sealed internal class ConcurrentMenuBuildersSorter : IConcurrentMenuBuildersSorter
{
    private readonly IConcurrentMenuGroupedOrderingStorage _storage;
    private readonly ILogger _logger;
    /// <summary>
    /// Serialises Sort calls, because sorting reads the shared storage and may rewrite it.
    /// </summary>
    private readonly object _syncRoot = new();

    public ConcurrentMenuBuildersSorter(IApplicationInformation applicationInformation, ILogger logger,
        ILifetime lifetime, IFactory<string, IConcurrentMenuGroupedOrderingStorage> menuGroupedOrderingStorageFactory)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation);
        Guard.ThrowIf.Argument.IsNull(logger);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(menuGroupedOrderingStorageFactory);
        _logger = logger;
        var orderingFilePath = Path.Combine(applicationInformation.LocalAppDataFolder, "common", "settings", "CadContextMenuOrder.xml");
        _storage = menuGroupedOrderingStorageFactory.Create(lifetime, orderingFilePath);
    }

    public IReadOnlyList<GroupedCommandBuilder> Sort(ReadOnlyDictionary<string, ICommandBuilder> items)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(items.IsValid);
        lock (_syncRoot)
        {
            try
            {
                return SortInternal(items);
            }
            catch (Exception ex)
            {
                // Only non-empty messages are logged; the exception itself is not rethrown.
                if (!string.IsNullOrEmpty(ex.Message))
                {
                    _logger.Warning(ex.Message);
                }
                // The fallback ignores the file, skips regrouping and saves nothing.
                return BuildFallback(items);
            }
        }
    }

    private List<GroupedCommandBuilder> SortInternal(ReadOnlyDictionary<string, ICommandBuilder> items)
    {
        var fileNeedsUpdate = false;
        var sortedItems = new List<GroupedCommandBuilder>(items.Count);
        if (_storage.IsFileExists())
        {
            // File entries go first and unknown builders after them, so newly added builders
            // appear at the end.
            AddBuildersFromFile(_storage.LoadEntries(), items, sortedItems, ref fileNeedsUpdate);
            AppendNewBuilders(items, sortedItems, ref fileNeedsUpdate);
        }
        else
        {
            fileNeedsUpdate = true;
            foreach (var kvp in items)
            {
                sortedItems.Add(new GroupedCommandBuilder(kvp.Value, (kvp.Value as IGroupedCommandBuilder)?.Group));
            }
        }
        if (fileNeedsUpdate)
        {
            // Regrouping happens only when the file is rewritten; an unchanged file's order is
            // used exactly as read.
            sortedItems = GroupByFirstOccurrence(sortedItems);
            SaveToFile(sortedItems);
        }
        return sortedItems;
    }

    private void SaveToFile(List<GroupedCommandBuilder> sorted)
    {
        var entries = new List<MenuGroupedOrderingEntry>(sorted.Count);
        foreach (var (builder, group) in sorted)
        {
            entries.Add(new MenuGroupedOrderingEntry(builder.Name, group));
        }
        _storage.SaveEntries(entries);
    }

    static private List<GroupedCommandBuilder> BuildFallback(ReadOnlyDictionary<string, ICommandBuilder> items)
    {
        var result = new List<GroupedCommandBuilder>(items.Count);
        foreach (var kvp in items)
        {
            result.Add(new GroupedCommandBuilder(kvp.Value, (kvp.Value as IGroupedCommandBuilder)?.Group));
        }
        return result;
    }

    static private void AddBuildersFromFile(IReadOnlyList<MenuGroupedOrderingEntry> loadedEntries, ReadOnlyDictionary<string, ICommandBuilder> presentBuilders,
        List<GroupedCommandBuilder> sortedItems, ref bool fileNeedsUpdate)
    {
        ICommandBuilder builder = default;
        foreach (var entry in loadedEntries)
        {
            // Entries whose name matches no present builder are dropped and mark the file for
            // rewriting without them.
            if (presentBuilders.TryGetValue(entry.Name, out builder))
            {
                // The group from the file is used, even when the builder itself reports a
                // different group.
                sortedItems.Add(new GroupedCommandBuilder(builder, entry.Group));
            }
            else
            {
                fileNeedsUpdate = true;
            }
        }
    }

    static private void AppendNewBuilders(ReadOnlyDictionary<string, ICommandBuilder> items, List<GroupedCommandBuilder> sorted, ref bool fileNeedsUpdate)
    {
        // This set holds the builders already placed from the file; any other present builder is
        // new.
        var existing = sorted.ToConstantSet(s => s.Builder);
        foreach (var kvp in items)
        {
            if (!existing.Contains(kvp.Value))
            {
                var group = (kvp.Value as IGroupedCommandBuilder)?.Group;
                sorted.Add(new GroupedCommandBuilder(kvp.Value, group));
                fileNeedsUpdate = true;
            }
        }
    }

    /// <summary>
    /// Example: A(g1), B(none), C(g2), D(g1) becomes A, D, B, C, because A brings out the whole g1
    /// bucket, B stays in place, C brings out g2 and D is skipped.
    /// </summary>
    static private List<GroupedCommandBuilder> GroupByFirstOccurrence(List<GroupedCommandBuilder> items)
    {
        var groupBuckets = CollectGroups(items);
        return BuildGroupedResult(items, groupBuckets);
    }

    static private Dictionary<string, List<GroupedCommandBuilder>> CollectGroups(List<GroupedCommandBuilder> items)
    {
        var groupBuckets = new Dictionary<string, List<GroupedCommandBuilder>>();
        foreach (var item in items)
        {
            // Ungrouped items are not bucketed; they keep their own position in the result.
            if (item.Group is null)
            {
                continue;
            }
            if (!groupBuckets.TryGetValue(item.Group, out var bucket))
            {
                bucket = [];
                groupBuckets[item.Group] = bucket;
            }
            bucket.Add(item);
        }
        return groupBuckets;
    }

    static private List<GroupedCommandBuilder> BuildGroupedResult(List<GroupedCommandBuilder> items, Dictionary<string, List<GroupedCommandBuilder>> groupBuckets)
    {
        var result = new List<GroupedCommandBuilder>(items.Count);
        var flushedGroups = new HashSet<string>();
        foreach (var item in items)
        {
            if (item.Group is null)
            {
                result.Add(item);
                continue;
            }
            // Add returns false when the group has already been emitted, so later members are
            // skipped because they were output with the first.
            if (!flushedGroups.Add(item.Group))
            {
                continue;
            }
            // Each bucket keeps the relative order its members had in the input.
            result.AddRange(groupBuckets[item.Group]);
        }
        return result;
    }
}
