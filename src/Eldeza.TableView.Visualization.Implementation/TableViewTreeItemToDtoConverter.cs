/*
 * Turns a table view profile tree into immutable DTOs. CreateProfile reads the root's shape item
 * for columns and templates, and its structure item for groups, content control and counter
 * settings. Groups and filters are nested trees, and both are built without recursion. CreateGroup
 * resolves considerable groups bottom-up with an explicit stack and a map of groups already built.
 * CreateFilter first collects the child filters that hang off property filters, builds them into a
 * lookup keyed by expression id, and then builds the outer filter from that lookup.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Extensions;

namespace Eldeza.TableView.Visualization.Implementation
{
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class TableViewTreeItemToDtoConverter : ITableViewTreeItemToDtoConverter
	{
		public TableViewProfile CreateProfile(TableViewProfileRootTreeItem rootItem)
		{
			Guard.ThrowIf.Argument.IsNull(rootItem, nameof(rootItem));
			string profileName = rootItem.ProfileName;
			TableShapeTreeItem tableShapeItem = rootItem.TableShapeTreeItem;
			TableStructureTreeItem tableStructureItem = rootItem.TableStructureTreeItem;
			// The content control group is built with an empty inner-group list, even if its tree
			// item has inner groups; it stays null when the structure has no such group.
			TableViewGroup? contentControl = tableStructureItem.ContentControlGroup is null ? null :
				CreateTableViewGroup(tableStructureItem.ContentControlGroup, ConstantList<TableViewGroup>.Empty);
			TableViewContentControl content = new(contentControl, tableStructureItem.ControlElementsFiltering,
				tableStructureItem.ControlElementsDuplication);

			return new TableViewProfile(profileName,
				tableShapeItem.Items.ToConstantList(c => CreateColumnInfo(c)),
                CreateGroups(tableStructureItem.ConsiderableGroups),
                content, tableStructureItem.HideEmptyColumnsInEditor,
				tableStructureItem.InitialCounterValue, tableShapeItem.ExportToWordTemplate,
				tableShapeItem.ExportToDwgTemplate, tableShapeItem.TitlePageTemplate,
				tableShapeItem.FirstPageTemplate, tableShapeItem.SubsequentPagesTemplate);
		}

		private static ColumnInfo CreateColumnInfo(TableViewColumnTreeItem columnItem) =>
			new(columnItem.Id, columnItem.ColumnName, columnItem.Width, columnItem.DisplayMode);

		private ConstantList<TableViewGroup> CreateGroups(ReadOnlyList<TableViewConsiderableGroupTreeItem> groupItems) =>
			groupItems.Select(this.CreateGroup).ToConstantList();

		public TableViewGroup CreateGroup(TableViewGroupTreeItemBase groupItem)
		{
			Guard.ThrowIf.Argument.IsNull(groupItem, nameof(groupItem));
			// Only considerable groups carry inner groups, so any other group kind is built at
			// once with an empty inner list.
			if (!(groupItem is TableViewConsiderableGroupTreeItem groupTreeItem))
				return this.CreateTableViewGroup(groupItem, ConstantList<TableViewGroup>.Empty);
			// Maps each considerable tree item to its built DTO, so a parent can pick up the DTOs
			// of its inner groups by lookup.
			Dictionary<TableViewConsiderableGroupTreeItem, TableViewGroup> groups = new();
			Stack<TableViewConsiderableGroupTreeItem> groupsToProcess = new();
			groupsToProcess.Push(groupTreeItem);
			while (groupsToProcess.Count > 0)
			{
				// Peek rather than Pop, so a parent stays on the stack until its inner groups
				// exist. For A with inner groups B and C, A is peeked first and B and C are
				// pushed. C is built and popped, then B. A is then revisited, finds both in the
				// map and is built last.
				TableViewConsiderableGroupTreeItem group = groupsToProcess.Peek();
				ConstantList<TableViewGroup> innerGroups;
				if (group.InnerGroups.IsEmpty)
					innerGroups = ConstantList<TableViewGroup>.Empty;
				else if (group.InnerGroups.All(group => groups.ContainsKey(group)))
					innerGroups = group.InnerGroups.ToConstantList(group => groups[group]);
				else
				{
					// Skip without popping; the inner groups on top of the stack are handled
					// first, and this group is revisited afterwards.
					groupsToProcess.PushRange(group.InnerGroups);
					continue;
				}
				// Built only after every inner group is in the map, so the map lookup on the line
				// above cannot miss.
				groups.Add(group, this.CreateTableViewGroup(group, innerGroups));
				groupsToProcess.Pop();
			}
			// The root is added last, once its whole subtree is built.
			return groups[groupTreeItem];
		}

		private TableViewGroup CreateTableViewGroup(TableViewGroupTreeItemBase groupTreeItem,
			ConstantList<TableViewGroup> innerGroups) =>
			new(groupTreeItem.Id, groupTreeItem.Name.Text, groupTreeItem.ReflectionItem.GroupUp,
				groupTreeItem.ReflectionItem.InitialValueSettingMethod, groupTreeItem.ReflectionItem.InitialCounterValue,
				groupTreeItem.ReflectionItem.NumberOfEmptyRowsBeforeSubGroups,
				groupTreeItem.ReflectionItem.NumberOfEmptyRowsAfterSubGroups,
                groupTreeItem.ReflectionItem.Items.ToConstantList(CreateColumnReflection),
                groupTreeItem.Filters.ToConstantList(this.CreateFilter), innerGroups,
				groupTreeItem.ReflectionItem.ColumnsSortingOrderOfTreeItem.ColumnsSortingOrder);

		public TableViewColumnReflection CreateColumnReflection(TableViewColumnReflectionTreeItem reflectionItem)
		{
			Guard.ThrowIf.Argument.IsNull(reflectionItem, nameof(reflectionItem));
            // The default value and the separator go through
            // ReplaceStringRepresentationsWithSpecialSymbolsWherePossible before they are stored;
            // the other fields are copied as they are.
            string defaultValueForAbsentProperties = reflectionItem.DefaultValueForAbsentProperties.ReplaceStringRepresentationsWithSpecialSymbolsWherePossible();
			string separator = reflectionItem.Separator.ReplaceStringRepresentationsWithSpecialSymbolsWherePossible();
            return new TableViewColumnReflection(reflectionItem.Id, reflectionItem.Column, reflectionItem.JoinType,
                reflectionItem.SortingType, reflectionItem.MaskOfTreeItem.Mask, defaultValueForAbsentProperties,
                separator, reflectionItem.PostSummationMask.PostSummationMask);
		}

		/// <remarks>
        /// The implementation of this method avoids stack overflow exceptions because of possibly
        /// high tree item depth.
        /// </remarks>
        public TableViewFilter CreateFilter(TableViewFilterTreeItem filterItem)
        {
            Guard.ThrowIf.Argument.IsNull(filterItem, nameof(filterItem));
            // Pairs each child filter with the expression id of the property filter that owns it,
            // which is the key the property filter uses later to find it.
            Stack<(FamilyId PropertyFilterId, TableViewFilterTreeItem FilterItem)> nestedFiltersToProcess = new();
            filterItem.TraverseInnerTreeItemsPreOrdering<TableViewPropertyFilterTreeItem>(item =>
			{
                if (item.TryGetChildFilter(out TableViewFilterTreeItem? childFilter))
                    nestedFiltersToProcess.Push((item.PropertyFilterData.Expression.ExpressionId, childFilter));
			});
            Dictionary<FamilyId, TableViewFilter> nestedFiltersByPropertyFilterId = new(nestedFiltersToProcess.Count);
            // The stack pops in reverse push order, so filters found later in the pre-order walk
            // are built first. Each built filter is added to the dictionary that all later builds
            // read.
            while (nestedFiltersToProcess.TryPop(out (FamilyId PropertyFilterId, TableViewFilterTreeItem filterItem) value))
            {
                TableViewFilter nestedFilter = CreateFilter(value.filterItem, nestedFiltersByPropertyFilterId);
                nestedFiltersByPropertyFilterId.Add(value.PropertyFilterId, nestedFilter);
            }
            // The outer filter is built last, so it can see every nested filter collected above.
            return CreateFilter(filterItem, nestedFiltersByPropertyFilterId);
        }

		private static TableViewFilter CreateFilter(TableViewFilterTreeItem filterItem,
			ReadOnlyDictionary<FamilyId, TableViewFilter> nestedFiltersByPropertyFilterId)
		{
			// The capacity comes from Items.Count, while the loop walks TypedChildren.
			var familyFilters = ConstantList.CreateBuilder<FilterByFamily>(filterItem.Items.Count);
			foreach (TableViewFamilyFilterTreeItem familyFilterItem in filterItem.TypedChildren)
				familyFilters.Add(CreateFilterByFamily(familyFilterItem, nestedFiltersByPropertyFilterId));
			return new TableViewFilter(filterItem.Id.Value.AsUntyped(), filterItem.FilterName, familyFilters.MoveToConstant());
		}

		private static FilterByFamily CreateFilterByFamily(TableViewFamilyFilterTreeItem filterItem,
			ReadOnlyDictionary<FamilyId, TableViewFilter> nestedFiltersByPropertyFilterId)
		{
			var propertyFilters = ConstantList.CreateBuilder<FilterByProperty>(filterItem.Items.Count);
			foreach (TableViewPropertyFilterTreeItem propertyFilterItem in filterItem.TypedChildren)
				propertyFilters.Add(CreateFilterByProperty(propertyFilterItem, nestedFiltersByPropertyFilterId));
			return new FilterByFamily(filterItem.Id.Value.AsUntyped(), filterItem.FacadeData.FacadeId,
				propertyFilters.MoveToConstant(), filterItem.Condition,
				new FamilyLocationInHierarchy(filterItem.FamilyLocation, filterItem.FamilyLocationLevel),
				filterItem.AbsenceFamilyLocation);
		}

		private static FilterByProperty CreateFilterByProperty(TableViewPropertyFilterTreeItem filterItem,
			ReadOnlyDictionary<FamilyId, TableViewFilter> nestedFiltersByPropertyFilterId)
		{
			// If no nested filter is registered under this property filter's expression id, the
			// property filter gets Optional.None and has no child filter.
			Optional<TableViewFilter> childFilter = nestedFiltersByPropertyFilterId
				.TryGetValue(filterItem.PropertyFilterData.Expression.ExpressionId, out TableViewFilter? filter) ?
				filter : Optional<TableViewFilter>.None;
			return new FilterByProperty(filterItem.PropertyId, filterItem.PropertyFilterData.Expression, childFilter);
		}
	}
}
