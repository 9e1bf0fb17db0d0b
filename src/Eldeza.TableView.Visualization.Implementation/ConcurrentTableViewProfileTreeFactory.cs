/*
 * Builds an editable view-item tree from a stored table view profile: a root item, its shape
 * (templates and columns) and its structure (groups, filters and reflections). Groups are expanded
 * breadth-first through a queue, and seeing the same group id twice aborts the build with an
 * exception. Each filter looks up its family by facade id in the client repository's families
 * data, and a family that is not found is skipped without error. Property filters that carry a
 * referenced-object filter are queued and expanded after their family's properties, so nested
 * filters are built one level at a time. Every node comes from the injected items factory, and the
 * class keeps no state between calls apart from its two dependencies.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TemplateConfigurationTreeView.Items;
using Eldeza.TableView.Visualization.TreeItems;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewProfileTreeFactory : IConcurrentTableViewProfileTreeFactory
{
    /// <summary>
    /// Creates every node of the tree, always with its parent passed in; this class only attaches
    /// the nodes to one another.
    /// </summary>
    private readonly IConcurrentTableViewItemsFactory _tableViewItemsFactory;
    /// <summary>
    /// Supplies family facade data. It is queried again on every family lookup, not cached here.
    /// </summary>
    private readonly IConcurrentClientRepository _clientRepository;

    public ConcurrentTableViewProfileTreeFactory(IConcurrentTableViewItemsFactory tableViewItemsFactory, IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(tableViewItemsFactory);
        Guard.ThrowIf.Argument.IsNull(clientRepository);

        _tableViewItemsFactory = tableViewItemsFactory;
        _clientRepository = clientRepository;
    }

    /// <summary>
    /// Both fill steps read the profile directly. The root item only supplies the shape and
    /// structure subtrees they write into.
    /// </summary>
    public TableViewProfileRootTreeItem CreateProfileTree(ProductId profileId, TableViewProfile profile, ITableViewStructureCopier copier)
    {
        Guard.ThrowIf.Argument.IsNull(copier);
        Guard.ThrowIf.Argument.IsNull(profile);

        var rootItem = new TableViewProfileRootTreeItem(
            profileId,
            profile.Name,
            profile.GlobalCounterInitialValue,
            copier,
            profile.ContentControl.ControlElementsFilteringByStandard,
            profile.ContentControl.ControlElementsDuplication,
            profile.HideEmptyColumnsInEditor);

        FillTableShape(rootItem.TableShapeTreeItem, profile);
        FillTableStructure(rootItem.TableStructureTreeItem, profile);

        return rootItem;
    }

    private void FillTableShape(TableShapeTreeItem shapeTreeItem, TableViewProfile profile)
    {
        shapeTreeItem.ExportToWordTemplate = profile.ExportToWordTemplate;
        shapeTreeItem.ExportToDwgTemplate = profile.ExportToDwgTemplate;
        shapeTreeItem.TitlePageTemplate = profile.TitlePageTemplate;
        shapeTreeItem.FirstPageTemplate = profile.FirstPageTemplate;
        shapeTreeItem.SubsequentPagesTemplate = profile.SubsequentPagesTemplate;
            
        // Adds one column item per profile column, in profile order. The shape item is both the
        // parent given to the factory and the collection that holds the item.
        foreach (var column in profile.Columns)
        {
            shapeTreeItem.AddItem(
                _tableViewItemsFactory.CreateColumnItem(
                    shapeTreeItem, 
                    column.Name, 
                    column.ColumnFamilyId, 
                    column.Width,
                    column.DisplayMode));
        }
    }

    private void FillTableStructure(TableStructureTreeItem structureTreeItem, TableViewProfile profile)
    {
        // Holds the ids of groups already expanded. For example, if A contains B and B contains A,
        // then A is expanded, B is expanded and queues A again, and dequeuing A a second time
        // fails the Add and throws.
        var built = new HashSet<InstanceId>();
        var groupsToCreateItems = new Queue<(TableViewGroup Group, TableViewConsiderableGroupTreeItem TreeViewItem)>();
        // Root groups are attached directly to the structure item and seed the queue, so their
        // inner groups are expanded in later passes.
        foreach (var rootGroup in profile.RootGroups)
        {
            var groupItem = CreateAndFillGroupItem(rootGroup, structureTreeItem, profile);
            structureTreeItem.AddConsiderableGroup(groupItem);
            groupsToCreateItems.Enqueue((rootGroup, groupItem));
        }

        while (groupsToCreateItems.Count > 0)
        {
            var (parentGroup, parentTreeItem) = groupsToCreateItems.Dequeue();
            // The check runs at dequeue time, not at enqueue time. Two root groups with the same
            // id therefore also throw, and the repeated item is already attached when the
            // exception is raised.
            if (!built.Add(parentGroup.Id))
                throw new ArgumentException("Сyclic dependency detected");
            foreach (var innerGroup in parentGroup.InnerGroups)
            {
                var innerTreeViewItem = CreateAndFillGroupItem(innerGroup, parentTreeItem, profile);
                parentTreeItem.AddInnerGroup(innerTreeViewItem);
                groupsToCreateItems.Enqueue((innerGroup, innerTreeViewItem));
            }
        }

        // The content control group is not queued, so its inner groups are never expanded; only
        // its filters and reflections are filled.
        if (profile.ContentControl.StandardGroup is not null)
        {
            var control = CreateAndFillContentControlGroupItem(profile.ContentControl.StandardGroup, structureTreeItem, profile);
            structureTreeItem.ContentControlGroup = control;
        }
    }

    /// <summary>
    /// Copies every group setting into a new considerable group item and fills its filters and
    /// reflections. Inner groups are left to the caller's queue.
    /// </summary>
    private TableViewConsiderableGroupTreeItem CreateAndFillGroupItem(
        TableViewGroup group,
        ITableViewTreeItem parent,
        TableViewProfile profile)
    {
        var groupItem = _tableViewItemsFactory.CreateGroupItem(
            parent,
            group.Name,
            group.Id,
            group.GroupUp,
            group.InitialValueSettingMethod,
            group.InitialCounterValue,
            group.NumberOfEmptyRowsBeforeSubGroups,
            group.NumberOfEmptyRowsAfterSubGroups,
            group.ColumnsSortingOrder);
            
        FillGroupItem(groupItem, group, profile);

        return groupItem;
    }

    /// <summary>
    /// Same as CreateAndFillGroupItem but without a group name, and the parent must be the
    /// structure item.
    /// </summary>
    private TableViewContentControlGroupTreeItem CreateAndFillContentControlGroupItem(
        TableViewGroup group,
        TableStructureTreeItem parent,
        TableViewProfile profile)
    {
        var groupItem = _tableViewItemsFactory.CreateContentControlGroupItem(
            parent,
            group.Id,
            group.GroupUp,
            group.InitialValueSettingMethod,
            group.InitialCounterValue,
            group.NumberOfEmptyRowsBeforeSubGroups,
            group.NumberOfEmptyRowsAfterSubGroups,
            group.ColumnsSortingOrder);
            
        FillGroupItem(groupItem, group, profile);

        return groupItem;
    }

    /// <summary>
    /// Filters are added first, then one reflection item per reflection under the group's
    /// reflection node.
    /// </summary>
    private void FillGroupItem(TableViewGroupTreeItemBase groupItem, TableViewGroup group, TableViewProfile profile)
    {
        foreach (var filter in group.Filters)
        {
            groupItem.AddFilter(CreateAndFillFilterTreeItem(filter, groupItem));
        }

        foreach (var reflection in group.Reflections)
        {
            // The reflection's column name and icon come from the single profile column whose
            // ColumnFamilyId matches. Single throws if no column matches or if more than one does.
            var columnInfo = profile.Columns.Single(column => column.ColumnFamilyId == reflection.ColumnId);
            groupItem.ReflectionItem.AddItem(
                _tableViewItemsFactory.CreateReflectionItem(
                    columnInfo.Name,
                    TableViewColumnTreeItem.GetIcon(columnInfo.DisplayMode),
                    reflection.ColumnId,
                    groupItem.ReflectionItem,
                    reflection.FamilyIdOfReflection,
                    reflection.Mask,
                    reflection.DefaultValueForAbsentProperties,
                    reflection.JoinType,
                    reflection.SortingType,
                    reflection.Separator,
                    reflection.PostSummationMask));
        }
    }

    private TableViewFilterTreeItem CreateAndFillFilterTreeItem(TableViewFilter filter, TableViewGroupTreeItemBase parent)
    {
        // Family filters whose facade is not found in the repository are dropped, so the item can
        // end up with fewer children than the filter has.
        var filterTreeItem = _tableViewItemsFactory.CreateFilterItem(parent, filter.FamilyIdOfFilter, filter.Name);

        foreach (var familyFilter in filter.FiltersByFamily)
        {
            if (TryGetFamilyData(familyFilter.FacadeId, out var familyData))
                filterTreeItem.AddItem(CreateFamilyFilterSubTree(
                    filterTreeItem,
                    familyData,
                    familyFilter.FamilyIdOfFamilyFilter,
                    familyFilter.Condition,
                    familyFilter.FamilyLocation,
                    familyFilter.AbsenceFamilyLocation,
                    familyFilter.FiltersByProperty));
        }

        return filterTreeItem;
    }
        
    /// <summary>
    /// Creates a family filter with default settings: the Contains condition, location Self, default
    /// absence location, no property filters, and no filter id. It lists every visible property of
    /// the family without an expression.
    /// </summary>
    public TableViewFamilyFilterTreeItem CreateFamilyFilterSubTree(TableViewFilterTreeItem parent, IFamilyFacadeData facadeData)
    {
        Guard.ThrowIf.Argument.IsNull(facadeData);
        Guard.ThrowIf.Argument.IsNull(parent);

        // The returned item is not attached to parent, so the caller must add it.
        return CreateFamilyFilterSubTree(
            parent, 
            facadeData, 
            default,
            FilterByFamilyCondition.Contains, 
            FamilyLocationInHierarchy.Self, 
            default, 
            ConstantList<FilterByProperty>.Empty);
    }

    public bool TryCreateFamilyFilterSubTree(TableViewFilterTreeItem parent, FilterByFamily filterByFamily, [NotNullWhen(true)] out TableViewFamilyFilterTreeItem? familyFilterTreeItem)
	{

		Guard.ThrowIf.Argument.IsNull(filterByFamily);
		Guard.ThrowIf.Argument.IsNull(parent);

		// On success the full subtree is built, including nested filters. On a missing facade the
		// out value is null and nothing is created.
		if ( TryGetFamilyData(filterByFamily.FacadeId, out var familyData) )
		{
			familyFilterTreeItem = CreateFamilyFilterSubTree(
				parent, 
				familyData, 
				filterByFamily.FamilyIdOfFamilyFilter,
				filterByFamily.Condition,
				filterByFamily.FamilyLocation, 
				filterByFamily.AbsenceFamilyLocation, 
				filterByFamily.FiltersByProperty
			);
			return true;
		}
		familyFilterTreeItem = null;
		return false;
	}
	
    /// <summary>
    /// Creates the family item and adds an item for each visible property, queueing the property
    /// filters that have a referenced-object filter. It then drains the queue. Nested family
    /// filters push their own property filters onto the same queue, so every depth is processed
    /// until no referenced-object filter remains.
    /// </summary>
    private TableViewFamilyFilterTreeItem CreateFamilyFilterSubTree(
        TableViewFilterTreeItem parent, 
        IFamilyFacadeData facadeData,
        InstanceId? filterId,
        FilterByFamilyCondition condition,
        FamilyLocationInHierarchy path,
        AbsenceFamilyLocation absenceFamilyLocation,
        ReadOnlyList<FilterByProperty> propertyFilters)
    {
        var propertiesOfIdTypeToTryCreateSubTree = new Queue<PropertyFilterWithNestedFilter>();

        var filterByFamilyItem = _tableViewItemsFactory.CreateFamilyFilterItem(facadeData, parent, condition, path, absenceFamilyLocation, filterId);

        FillFilterByFamilyTreeItem(
            propertyFilters,
            facadeData,
            filterByFamilyItem,
            propertiesOfIdTypeToTryCreateSubTree);

        while (propertiesOfIdTypeToTryCreateSubTree.Any())
        {
            var (propertyFilterTreeItem, nestedFilter) = propertiesOfIdTypeToTryCreateSubTree.Dequeue();
            // Only property filters with a value are enqueued, so the HasValue check in the callee
            // is already satisfied on this path. The nested filter item goes under its property
            // item.
            if (TryCreateAndFillNestedFilterTreeItem(nestedFilter, propertyFilterTreeItem, propertiesOfIdTypeToTryCreateSubTree, out var nestedFilterTreeItem))
            {
                propertyFilterTreeItem.AddItem(nestedFilterTreeItem);
            }
        }

        return filterByFamilyItem;
    }
        
    private bool TryCreateAndFillNestedFilterTreeItem(
        Optional<TableViewFilter> nestedFilter, 
        TableViewPropertyFilterTreeItem parent,
        Queue<PropertyFilterWithNestedFilter> propertiesOfIdType,
        [NotNullWhen(true)] out TableViewFilterTreeItem? nestedFilterTreeItem)
    {
        if (!nestedFilter.HasValue)
        {
            nestedFilterTreeItem = null;
            return false;
        }
            
        // The property filter item is the parent of the nested filter item.
        var nestedFilterTreeView = _tableViewItemsFactory.CreateFilterItem(parent, nestedFilter.Value.FamilyIdOfFilter, nestedFilter.Value.Name);
        foreach (var nestedFamilyFilter in nestedFilter.Value.FiltersByFamily)
        {
            // Each nested family filter attaches itself to the new filter item and may enqueue
            // deeper property filters for the loop in CreateFamilyFilterSubTree.
            TryAddNestedFamilyFilterItem(nestedFilterTreeView, nestedFamilyFilter, propertiesOfIdType);
        }

        nestedFilterTreeItem = nestedFilterTreeView;
        return true;
    }

    private void TryAddNestedFamilyFilterItem(
        TableViewFilterTreeItem parent, 
        FilterByFamily filterByFamily, 
        Queue<PropertyFilterWithNestedFilter> propertiesOfIdType)
    {
        // A facade that is not found is skipped, the same as for top-level family filters.
        if (!TryGetFamilyData(filterByFamily.FacadeId, out var familyData))
            return;

        var familyFilterItem = _tableViewItemsFactory.CreateFamilyFilterItem(
            familyData,
            parent,
            filterByFamily.Condition,
            filterByFamily.FamilyLocation,
            filterByFamily.AbsenceFamilyLocation,
            filterByFamily.FamilyIdOfFamilyFilter);
            
        FillFilterByFamilyTreeItem(
            filterByFamily.FiltersByProperty,
            familyData,
            familyFilterItem,
            propertiesOfIdType);
            
        // The item is attached here after filling, whereas the top-level path returns its item to
        // the caller.
        parent.AddItem(familyFilterItem);
    }

    private void FillFilterByFamilyTreeItem(
        ReadOnlyList<FilterByProperty> filtersByProperty,
        IFamilyFacadeData facadeData,
        TableViewFamilyFilterTreeItem filterByFamilyItem, 
        Queue<PropertyFilterWithNestedFilter> propertiesOfIdType)
    {
        // Every visible property gets an item, with or without a filter, and property filters for
        // hidden or unknown fields are ignored. SingleOrDefault throws if two property filters
        // share a FieldId.
        foreach (var propertyData in facadeData.Properties.Where(property => property.EditMode.IsVisible()))
        {
            var propertyfilter = filtersByProperty.SingleOrDefault(p => p.FieldId == propertyData.Id);
            var propertyFilterItem = CreatePropertyFilterTreeItem(filterByFamilyItem, propertyData, propertyfilter);

            filterByFamilyItem.AddItem(propertyFilterItem);
            if (propertyfilter is not null)
            {
                // Only a property filter that references another object leads to a nested subtree,
                // and it is queued rather than built at once.
                if (propertyfilter.FilterByReferencedObject.HasValue)
                    propertiesOfIdType.Enqueue(new PropertyFilterWithNestedFilter(
                        propertyFilterItem, 
                        propertyfilter.FilterByReferencedObject));
            }
        }
    }

    private TableViewPropertyFilterTreeItem CreatePropertyFilterTreeItem(TableViewFamilyFilterTreeItem parent, IPropertyData propertyData, FilterByProperty? filterByProperty)
    {
        // A property with no filter gets a null expression.
        return filterByProperty is null
            ? _tableViewItemsFactory.CreatePropertyFilterItem(propertyData, parent, null)
            : _tableViewItemsFactory.CreatePropertyFilterItem(propertyData, parent, filterByProperty.Expression);
    }

    private bool TryGetFamilyData(FamilyFacadeId facadeId, [NotNullWhen(true)] out IFamilyFacadeData? familyData)
    {
        // Every facade is scanned on each call. Facades whose GetData returns null are skipped,
        // and the first facade with a matching FacadeId wins.
        var families = _clientRepository.GetFamiliesData();
        familyData = families.Facades.SelectNotNull(entry => entry.GetData()).FirstOrDefault(data => data.FacadeId == facadeId);
        return familyData is not null;
    }

    /// <summary>
    /// Pairs an already attached property item with the nested filter still to be built under it.
    /// </summary>
    private readonly record struct PropertyFilterWithNestedFilter(
        TableViewPropertyFilterTreeItem TreeItem,
        Optional<TableViewFilter> NestedFilter);
}
