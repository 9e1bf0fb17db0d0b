/*
 * Holds copy-and-paste buffers for parts of a table view tree: a group's column reflection
 * settings, a filter, and a whole group with its nested inner groups. Each Copy method turns tree
 * items into immutable DTO records through the converter and keeps them in a private field,
 * replacing any earlier copy. The buffer stays null until then, and the matching Can method checks
 * for it. Paste methods rebuild fresh tree items from a buffer through the item factories, and a
 * buffer can be pasted any number of times. UpdateBuffers rewrites the instance ids held in the
 * reflection and group buffers through a translation map, so later pastes refer to the new ids.
 */
using System.Windows;
using System.Windows.Controls;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.TemplateConfigurationTreeView.Items;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Extensions;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TableViewStructureCopier : ITableViewStructureCopier
{
    private readonly IConcurrentTableViewItemsFactory _tableViewItemsFactory;
    private readonly IModalWindowService _windowService;
    private readonly ITableViewTreeItemToDtoConverter _treeItemToDtoConverter;
    private readonly IConcurrentTableViewProfileTreeFactory _profileTreeFactory;

#nullable disable
    /// <summary>
    /// Reflection settings without group identity: Id is InstanceId.Empty, Name is empty, and it
    /// has no filters or inner groups. Null until CopyGroupReflection runs.
    /// </summary>
    private TableViewGroup _groupReflectionBuffer;
    /// <summary>
    /// Set by CopyFilter and never translated by UpdateBuffers.
    /// </summary>
    private TableViewFilter _filterBuffer;
    /// <summary>
    /// Whole group DTO including its nested InnerGroups, which CloneAndAddGroup and
    /// TranslateGroupBuffer walk.
    /// </summary>
    private TableViewGroup _groupBuffer;
#nullable restore

    public TableViewStructureCopier(IConcurrentTableViewItemsFactory tableViewItemsFactory,
        IModalWindowService windowService,
        ITableViewTreeItemToDtoConverter treeItemToDtoConverter,
        IConcurrentTableViewProfileTreeFactory profileTreeFactory)
    {
        // All four dependencies are checked before any field is assigned.
        Guard.ThrowIf.Argument.IsNull(profileTreeFactory);
        Guard.ThrowIf.Argument.IsNull(treeItemToDtoConverter);
        Guard.ThrowIf.Argument.IsNull(windowService);
        Guard.ThrowIf.Argument.IsNull(tableViewItemsFactory);
        _tableViewItemsFactory = tableViewItemsFactory;
        _windowService = windowService;
        _treeItemToDtoConverter = treeItemToDtoConverter;
        _profileTreeFactory = profileTreeFactory;
    }


    /// <summary>
    /// Copying is offered only when the item differs from its default state.
    /// </summary>
    public bool CanCopyGroupReflection(TableViewGroupReflectionTreeItem groupReflectionTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(groupReflectionTreeItem);
        return !groupReflectionTreeItem.IsDefault();
    }

    public void CopyGroupReflection(TableViewGroupReflectionTreeItem groupReflectionTreeItem)
    {
        Guard.ThrowIf.Argument.IsNull(groupReflectionTreeItem);
        // Each child item becomes one column reflection DTO, in the item's own order.
        var columnReflectionDtos = groupReflectionTreeItem.Items
            .ToConstantList(_treeItemToDtoConverter.CreateColumnReflection);

        _groupReflectionBuffer = new(
            Id: InstanceId.Empty,
            Name: string.Empty,
            groupReflectionTreeItem.GroupUp,
            groupReflectionTreeItem.InitialValueSettingMethod,
            groupReflectionTreeItem.InitialCounterValue,
            groupReflectionTreeItem.NumberOfEmptyRowsBeforeSubGroups,
            groupReflectionTreeItem.NumberOfEmptyRowsAfterSubGroups,
            columnReflectionDtos,
            ConstantList<TableViewFilter>.Empty,
            ConstantList<TableViewGroup>.Empty,
            groupReflectionTreeItem.ColumnsSortingOrderOfTreeItem.ColumnsSortingOrder);
    }


    /// <summary>
    /// True after any CopyGroupReflection, whatever target is later chosen.
    /// </summary>
    public bool CanPasteGroupReflection()
    {
        return _groupReflectionBuffer is not null;
    }

    public void PasteGroupReflection(TableViewGroupReflectionTreeItem destination, Window parentWindow)
    {
        Guard.ThrowIf.Argument.IsNull(destination);
        // Pasting with an empty buffer does nothing.
        if (_groupReflectionBuffer is null) return;
        // A destination that is still default is overwritten without asking. Otherwise only a No
        // answer aborts, and No is the default button.
        if (!destination.IsDefault() && _windowService
                .ShowMessageBox(Strings.OldColumnDataWillBeDeleted, Strings.Information,
                    MessageBoxButton.YesNo, MessageBoxImage.None, MessageBoxResult.No,
                    parentWindow) == MessageBoxResult.No) return;
        // The destination is cleared before settings are assigned, so the old column reflections
        // are gone before CloneColumnReflections adds new ones.
        destination.Clear();
        destination.GroupUp = _groupReflectionBuffer.GroupUp;
        destination.InitialValueSettingMethod = _groupReflectionBuffer.InitialValueSettingMethod;
        destination.InitialCounterValue = _groupReflectionBuffer.InitialCounterValue;
        destination.NumberOfEmptyRowsAfterSubGroups = _groupReflectionBuffer.NumberOfEmptyRowsAfterSubGroups;
        destination.NumberOfEmptyRowsBeforeSubGroups = _groupReflectionBuffer.NumberOfEmptyRowsBeforeSubGroups;
        // The destination's Parent is cast to ITableViewGroupTreeItem and must implement it, or
        // the cast throws InvalidCastException.
        destination.ColumnsSortingOrderOfTreeItem =
            new(_groupReflectionBuffer.ColumnsSortingOrder, (ITableViewGroupTreeItem)destination.Parent);
        // An empty map means every counter identifier is kept exactly as buffered.
        CloneColumnReflections(_groupReflectionBuffer.Reflections, destination,
            new Dictionary<InstanceId, InstanceId>());
        // Errors are re-checked only after every property and reflection item is in place.
        destination.CheckForOwnErrors();
    }

    public bool CanCopyFilter(TableViewFilterTreeItem filterItem)
    {
        Guard.ThrowIf.Argument.IsNull(filterItem);
        // A filter with no child items cannot be copied.
        return filterItem.Items.Count > 0;
    }

    public void CopyFilter(TableViewFilterTreeItem filterItem)
    {
        Guard.ThrowIf.Argument.IsNull(filterItem);
        _filterBuffer = _treeItemToDtoConverter.CreateFilter(filterItem);
    }

    public bool CanPasteFilter(TableViewGroupTreeItemBase destination)
    {
        Guard.ThrowIf.Argument.IsNull(destination);
        // A filter can be pasted only into a group that has no inner groups.
        return _filterBuffer is not null && destination.InnerGroups.Count == 0;
    }

    public void PasteFilter(TableViewGroupTreeItemBase destination)
    {
        Guard.ThrowIf.Argument.IsNull(destination);
        // The CanPasteFilter condition is repeated, so a direct call on an unsuitable destination
        // is a no-op.
        if (_filterBuffer is null || destination.InnerGroups.Any()) return;
        AddFilter(_filterBuffer, destination);
    }

    public bool CanCopyGroup(TableViewGroupTreeItemBase groupItem)
    {
        Guard.ThrowIf.Argument.IsNull(groupItem);
        // Uses the same default-state rule as CanCopyGroupReflection.
        return !groupItem.IsDefault();
    }

    public void CopyGroup(TableViewGroupTreeItemBase groupItem)
    {
        Guard.ThrowIf.Argument.IsNull(groupItem);
        _groupBuffer = _treeItemToDtoConverter.CreateGroup(groupItem);
    }

    public bool CanPasteGroup()
    {
        return _groupBuffer is not null;
    }

    public void PasteGroup(TableStructureTreeItem destination)
    {
        Guard.ThrowIf.Argument.IsNull(destination);
        if (_groupBuffer is null) return;
        // The copy becomes a new top-level considerable group of the table structure.
        CloneAndAddGroup(destination.AddConsiderableGroup, _groupBuffer, destination);
    }

    public void PasteInnerGroup(TableViewConsiderableGroupTreeItem destination, Window parentWindow)
    {
        Guard.ThrowIf.Argument.IsNull(destination);
        if (_groupBuffer is null) return;
        // In this code a group with filters must lose them before it can take an inner group.
        // Cancel aborts and leaves the filters in place, while any other result removes them all.
        if (destination.Filters.Any())
        {
            if (_windowService.ShowMessageBox(Strings.FiltersWillBeRemoved, Strings.Information,
                    MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.None,
                    parentWindow) == MessageBoxResult.Cancel)
                return;
            destination.RemoveAllFilters();
        }

        CloneAndAddGroup(destination.AddInnerGroup, _groupBuffer, destination);
    }

    /// <summary>
    /// Ids missing from the map keep their value. The filter buffer is not touched.
    /// </summary>
    public void UpdateBuffers(TableViewTranslationMap translatingMap)
    {
        Guard.ThrowIf.Argument.IsNull(translatingMap);
        TranslateReflectionsBuffer(translatingMap.TranslationMap);
        TranslateGroupBuffer(translatingMap.TranslationMap);
    }

    /// <summary>
    /// Creates the root item and attaches it through the supplied action, so the caller decides
    /// where it goes. It then clones the inner groups breadth first. cloningGroupMap records each
    /// old group id against its new one so counter identifiers in reflections can be redirected.
    /// For example, buffer A with inner groups B and C gives the map {A→A', B→B', C→C'} by the end.
    /// </summary>
    private void CloneAndAddGroup(Action<TableViewConsiderableGroupTreeItem> addingNewGroupAction,
        TableViewGroup fromGroup, ITableViewTreeItem parent)
    {
        var newGroupItem = _tableViewItemsFactory.CreateGroupItem(parent, fromGroup.Name, null);
        addingNewGroupAction(newGroupItem);
        // The root is mapped before its structure is cloned, so the root's own reflections can
        // refer to it.
        var cloningGroupMap = new Dictionary<InstanceId, InstanceId> { { fromGroup.Id, newGroupItem.Id } };
        CloneGroupStructure(fromGroup, newGroupItem, cloningGroupMap);
        // Each queued pair links a DTO to the item created for it, so its children attach to the
        // right parent.
        var clonedGroupPairs = new Queue<(TableViewGroup group, TableViewConsiderableGroupTreeItem item)>();
        clonedGroupPairs.Enqueue((fromGroup, newGroupItem));
        while (clonedGroupPairs.Count > 0)
        {
            var (currentGroup, parentItem) = clonedGroupPairs.Dequeue();
            foreach (var innerGroup in currentGroup.InnerGroups)
            {
                var clonedInnerGroup = _tableViewItemsFactory.CreateGroupItem(
                    parentItem, innerGroup.Name, null);
                parentItem.AddInnerGroup(clonedInnerGroup);
                cloningGroupMap.Add(innerGroup.Id, clonedInnerGroup.Id);
                // Each group is mapped before its structure is cloned, so its reflections see
                // itself and every group cloned earlier.
                CloneGroupStructure(innerGroup, clonedInnerGroup, cloningGroupMap);
                clonedGroupPairs.Enqueue((innerGroup, clonedInnerGroup));
            }
        }
    }

    /// <summary>
    /// Adds the filters first, then copies the reflection settings, then rebuilds the column
    /// reflections against the current columns.
    /// </summary>
    private void CloneGroupStructure(TableViewGroup fromGroup, TableViewGroupTreeItemBase toGroup,
        ReadOnlyDictionary<InstanceId, InstanceId> cloningGroupMap)
    {
        foreach (var filterDto in fromGroup.Filters)
        {
            AddFilter(filterDto, toGroup);
        }

        toGroup.ReflectionItem.GroupUp = fromGroup.GroupUp;
        toGroup.ReflectionItem.InitialCounterValue = fromGroup.InitialCounterValue;
        toGroup.ReflectionItem.InitialValueSettingMethod = fromGroup.InitialValueSettingMethod;
        // The sorting order here is owned by the new group item itself. The reflection paste
        // instead uses the destination's parent.
        toGroup.ReflectionItem.ColumnsSortingOrderOfTreeItem =
            new(fromGroup.ColumnsSortingOrder, toGroup);
        toGroup.ReflectionItem.NumberOfEmptyRowsAfterSubGroups = fromGroup.NumberOfEmptyRowsAfterSubGroups;
        toGroup.ReflectionItem.NumberOfEmptyRowsBeforeSubGroups = fromGroup.NumberOfEmptyRowsBeforeSubGroups;
        CloneColumnReflections(fromGroup.Reflections, toGroup.ReflectionItem, cloningGroupMap);
    }

    /// <summary>
    /// Creates a filter item named from the DTO and attaches it. Family filters for which the
    /// profile factory returns false are skipped without notice.
    /// </summary>
    private void AddFilter(TableViewFilter filter, TableViewGroupTreeItemBase groupItem)
    {
        var filterItem = _tableViewItemsFactory.CreateFilterItem(groupItem, null, filter.Name);
        groupItem.AddFilter(filterItem);
        foreach (var familyFilter in filter.FiltersByFamily)
        {
            if (_profileTreeFactory.TryCreateFamilyFilterSubTree(filterItem, familyFilter,
                    out var familyFilterItem))
                filterItem.AddItem(familyFilterItem);
        }
    }

    /// <summary>
    /// Walks the columns of the nearest profile root's table shape, which throws if there is none,
    /// rather than the buffered list. Output therefore follows the current columns. For example,
    /// with columns [X, Y, Z] and buffered reflections for X and W, X is copied, Y and Z get
    /// default items, and W is dropped.
    /// </summary>
    private void CloneColumnReflections(ConstantList<TableViewColumnReflection> reflections,
        TableViewGroupReflectionTreeItem copyTo,
        ReadOnlyDictionary<InstanceId, InstanceId> cloningGroupMap)
    {
        var columnsTableShape = copyTo.GetSelfOrClosestParentOrThrow<TableViewProfileRootTreeItem>()
            .TableShapeTreeItem;
        var mappedReflectionsToColumns = reflections.ToDictionary(r => r.ColumnId);
        foreach (var columnTreeItem in columnsTableShape.Items)
        {
            CopyColumnReflection(columnTreeItem, mappedReflectionsToColumns, copyTo, cloningGroupMap);
        }
    }
    
    /// <summary>
    /// The name and icon come from the live column. Masks, join, sorting, separator and default
    /// value come from the buffered reflection.
    /// </summary>
    private void CopyColumnReflection(TableViewColumnTreeItem columnTreeItem,
        ReadOnlyDictionary<InstanceId, TableViewColumnReflection> reflections,
        TableViewGroupReflectionTreeItem copyTo, 
        ReadOnlyDictionary<InstanceId, InstanceId> cloningGroupMap)
    {
        if (reflections.TryGetValue(columnTreeItem.Id, out var reflection))
        {
            copyTo.AddItem(
                _tableViewItemsFactory.CreateReflectionItem(
                    columnTreeItem.ColumnName,
                    columnTreeItem.Icon,
                    columnTreeItem.Id,
                    copyTo,
                    null,
                    new(
                        reflection.Mask.Mask,
                        reflection.Mask.PropertyIdentifiers,
                        TranslateCounterIdentifiers(reflection.Mask.CounterIdentifiers, cloningGroupMap),
                        reflection.Mask.NestedPropertyIdentifiers),
                    reflection.DefaultValueForAbsentProperties,
                    reflection.JoinType,
                    reflection.SortingType,
                    reflection.Separator,
                    new(reflection.PostSummationMask.Mask,
                        TranslateCounterIdentifiers(reflection.PostSummationMask.CounterIds, cloningGroupMap),
                        reflection.PostSummationMask.SummationKind)));
            return;
        }

        // A column with no buffered reflection gets a default reflection item.
        copyTo.AddItem(_tableViewItemsFactory.CreateReflectionItem(columnTreeItem.ColumnName, 
            columnTreeItem.Icon, columnTreeItem.Id, copyTo, null));
    }

    /// <summary>
    /// Keeps the order and length of the list and swaps only mapped ids. For example, [A, Q] with
    /// {A→A'} becomes [A', Q].
    /// </summary>
    private static ConstantList<InstanceId> TranslateCounterIdentifiers(ConstantList<InstanceId> oldIds,
        ReadOnlyDictionary<InstanceId, InstanceId> cloningGroupMap)
    {
        var builder = ConstantList.CreateBuilder<InstanceId>();
        foreach (var oldId in oldIds)
        {
            if (cloningGroupMap.TryGetValue(oldId, out var translatedId))
            {
                builder.Add(translatedId);
                continue;
            }

            builder.Add(oldId);
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Rebuilds every reflection and the sorting order. The with expression keeps GroupUp, the
    /// counters and the empty-row settings as they were.
    /// </summary>
    private void TranslateReflectionsBuffer(ConstantDictionary<InstanceId, InstanceId> translatingMap)
    {
        if (_groupReflectionBuffer is null) return;
        var translatedReflectionsBuilder =
            ConstantList.CreateBuilder<TableViewColumnReflection>(_groupReflectionBuffer.Reflections.Count);
        foreach (var reflection in _groupReflectionBuffer.Reflections)
        {
            translatedReflectionsBuilder.Add(TranslateReflection(reflection, translatingMap));
        }

        _groupReflectionBuffer = _groupReflectionBuffer with
        {
            Reflections = translatedReflectionsBuilder.MoveToConstant(),
            ColumnsSortingOrder =
                TranslateListOfInstanceIds(_groupReflectionBuffer.ColumnsSortingOrder, translatingMap),
        };
    }

    /// <summary>
    /// Translates the group tree in post-order using an explicit stack, so a parent is rebuilt only
    /// after all its inner groups. The parent can then look up their translated copies in
    /// translatedGroups, which is keyed by the original DTO.
    /// </summary>
    private void TranslateGroupBuffer(ConstantDictionary<InstanceId, InstanceId> translatingMap)
    {
        if (_groupBuffer is null) return;

        var translatedGroups = new Dictionary<TableViewGroup, TableViewGroup>();

        var translationStack = new Stack<TableViewGroup>();
        translationStack.Push(_groupBuffer);

        // TryPeek leaves a group on the stack until its children are done. The loop ends when the
        // stack is empty.
        while (translationStack.TryPeek(out var groupToTranslate))
        {
            if (groupToTranslate.InnerGroups.IsEmpty)
            {
                translatedGroups.Add(groupToTranslate,
                    groupToTranslate with
                    {
                        Id = translatingMap.TryGetValue(groupToTranslate.Id, out var translatedId)
                            ? translatedId
                            : groupToTranslate.Id,
                        Reflections = TranslateReflections(groupToTranslate.Reflections, translatingMap),
                        ColumnsSortingOrder =
                            TranslateListOfInstanceIds(groupToTranslate.ColumnsSortingOrder, translatingMap),
                    });
                translationStack.Pop();
                continue;
            }

            // On a group's first visit none of its children are translated yet, so all are pushed.
            // By the time it is peeked again, all of them have been translated.
            if (groupToTranslate.InnerGroups
                .Any(g => !translatedGroups.ContainsKey(g)))
            {
                translationStack.PushRange(groupToTranslate.InnerGroups);
                continue;
            }

            // Inner groups are replaced by their translated copies in the same order.
            translatedGroups.Add(groupToTranslate,
                groupToTranslate with
                {
                    Id = translatingMap.TryGetValue(groupToTranslate.Id, out var translated)
                        ? translated
                        : groupToTranslate.Id,
                    Reflections = TranslateReflections(groupToTranslate.Reflections, translatingMap),
                    InnerGroups = groupToTranslate.InnerGroups
                        .ToConstantList(g => translatedGroups[g]),
                    ColumnsSortingOrder =
                        TranslateListOfInstanceIds(groupToTranslate.ColumnsSortingOrder, translatingMap),
                });

            translationStack.Pop();
        }

        // The root was translated last, so it is always present in the dictionary.
        _groupBuffer = translatedGroups[_groupBuffer];
    }

    /// <summary>
    /// An empty list is returned as the same instance.
    /// </summary>
    private static ConstantList<TableViewColumnReflection> TranslateReflections(
        ConstantList<TableViewColumnReflection> reflections,
        ConstantDictionary<InstanceId, InstanceId> translatingMap)
    {
        if (reflections.IsEmpty) return reflections;
        var builder = ConstantList.CreateBuilder<TableViewColumnReflection>(reflections.Count);
        foreach (var reflection in reflections)
        {
            builder.Add(TranslateReflection(reflection, translatingMap));
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Translates ColumnId and the counter ids in both masks. Mask text, property identifiers,
    /// nested identifiers and summation kind stay unchanged.
    /// </summary>
    private static TableViewColumnReflection TranslateReflection(TableViewColumnReflection reflection,
        ConstantDictionary<InstanceId, InstanceId> translatingMap)
    {
        var mask = new TableViewReflectionMask(
            reflection.Mask.Mask,
            reflection.Mask.PropertyIdentifiers,
            TranslateListOfInstanceIds(reflection.Mask.CounterIdentifiers, translatingMap),
            reflection.Mask.NestedPropertyIdentifiers);
        var postSummationMask = new TableViewPostSummationMask(
            reflection.PostSummationMask.Mask,
            TranslateListOfInstanceIds(reflection.PostSummationMask.CounterIds, translatingMap),
            reflection.PostSummationMask.SummationKind);
        return reflection with
        {
            ColumnId = translatingMap.TryGetValue(reflection.ColumnId, out var id) ? id : reflection.ColumnId,
            Mask = mask,
            PostSummationMask = postSummationMask,
        };
    }

    /// <summary>
    /// Unmapped ids are kept, and order and length are preserved. An empty input is returned as is.
    /// </summary>
    private static ConstantList<InstanceId> TranslateListOfInstanceIds(ConstantList<InstanceId> list,
        ConstantDictionary<InstanceId, InstanceId> translatingMap)
    {
        if (list.IsEmpty)
            return list;

        var builder = ConstantList.CreateBuilder<InstanceId>(list.Count);
        foreach (var id in list)
        {
            builder.Add(translatingMap.TryGetValue(id, out var val) ? val : id);
        }

        return builder.MoveToConstant();
    }
}
