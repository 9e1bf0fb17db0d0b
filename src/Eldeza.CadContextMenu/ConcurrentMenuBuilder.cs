/*
 * Holds the application-wide, sorted list of command builders and asks each one for commands that
 * apply to the current selection. Adding and removing builders happens under a lock, and each
 * addition re-sorts the merged set through the sorter; queries read the current list reference
 * without locking. For a query, the selected ids are opened read-only, the items are handed to
 * each builder in sorted order, and the opened objects are closed in a finally block whether or
 * not a builder throws.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;

namespace Eldeza.CadContextMenu;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
sealed internal class ConcurrentMenuBuilder : IConcurrentMenuBuilder
{
    private readonly IConcurrentMenuBuildersSorter _menuBuildersSorter;
    /// <summary>
    /// This class always replaces the list as a whole and never changes it in place, so a running
    /// query can keep iterating the snapshot it read.
    /// </summary>
    private IReadOnlyList<GroupedCommandBuilder> _builders = [];
    private readonly object _syncRoot = new();

    public ConcurrentMenuBuilder(IConcurrentMenuBuildersSorter menuBuildersSorter)
    {
        Guard.ThrowIf.Argument.IsNull(menuBuildersSorter);
        _menuBuildersSorter = menuBuildersSorter;
    }

    public IReadOnlyList<GroupedMenuCommand> GetSupportedContextMenuCommands(OpenCadObjectService openService, SelectionSet selectionSet, MenuCommandDocumentParameters parameters)
    {
        // Starts empty, so if opening the objects throws, the finally block has nothing to close;
        // the helper closes its own partial results.
        var items = ConstantList<ObjectSelectionItem>.Empty;
        try
        {
            items = GetObjectSelectionItems(openService, selectionSet);
            if (items.IsEmpty)
            {
                // An empty selection, or one in which no object could be opened, yields no
                // commands.
                return [];
            }
            var commands = new List<GroupedMenuCommand>(_builders.Count);
            // The group attached to each builder by the sorter is copied onto every command that
            // builder yields.
            foreach (var (builder, group) in _builders)
            {
                foreach (var command in builder.GetSupportedContextMenuCommands(items, parameters))
                {
                    commands.Add(new GroupedMenuCommand(command, group));
                }
            }
            return commands;
        }
        finally
        {
            foreach (var item in items)
            {
                // Objects are closed once all builders have finished, so builders can use them
                // only during this call.
                item.CadDbObject.Close();
            }
        }
    }

    public void AddBuilders(IEnumerable<ICommandBuilder> commandBuilders)
    {
        Guard.ThrowIf.Argument.IsNull(commandBuilders);
        lock (_syncRoot)
        {
            // Existing builders and new ones are merged into a single dictionary keyed by Name
            // before it goes to the sorter.
            var builder = ConstantDictionary.CreateBuilder<string, ICommandBuilder>(_builders.Count);
            foreach (var obj in _builders)
            {
                builder.Add(obj.Builder.Name, obj.Builder);
            }
            foreach (var commandBuilder in commandBuilders)
            {
                builder.Add(commandBuilder.Name, commandBuilder);
            }
            _builders = _menuBuildersSorter.Sort(builder.MoveToConstant());
        }
    }

    public void RemoveBuilders(IEnumerable<ICommandBuilder> commandBuilders)
    {
        Guard.ThrowIf.Argument.IsNull(commandBuilders);
        lock (_syncRoot)
        {
            var buildersToRemove = new HashSet<ICommandBuilder>(commandBuilders);
            // Removal keeps the relative order of the builders that remain, so no re-sort is
            // needed.
            _builders = _builders.Where(s => !buildersToRemove.Contains(s.Builder)).ToList();
        }
    }

    private ConstantList<ObjectSelectionItem> GetObjectSelectionItems(OpenCadObjectService openService, SelectionSet selectionSet)
    {
        var itemsBuilder = ConstantList.CreateBuilder<ObjectSelectionItem>(selectionSet.Items.Count);
        ICadDbObject cadDbObject = default;
        try
        {
            foreach (var selectionItem in selectionSet.Items)
            {
                // Ids that fail to open are skipped, so the result can be shorter than the
                // selection.
                if (!openService.TryOpen(selectionItem.Id, OpenMode.ForRead, out cadDbObject))
                {
                    continue;
                }
                itemsBuilder.Add(new ObjectSelectionItem(cadDbObject, selectionItem.SubentityPaths.ToConstantList()));
            }
            return itemsBuilder.MoveToConstant();
        }
        catch
        {
            // On failure, the objects already added are closed before the exception is rethrown.
            for (var i = 0; i < itemsBuilder.Count; i++)
            {
                itemsBuilder[i].CadDbObject.Close();
            }
            throw;
        }
    }
}
