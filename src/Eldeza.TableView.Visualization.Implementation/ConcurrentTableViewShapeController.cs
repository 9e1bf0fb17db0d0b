/*
 * Keeps a table view's tree of columns, groups and filters in step as the user edits it. Every
 * column under the shape item is expected to have exactly one reflection item, matched by Id,
 * inside each group's ReflectionItem under the table structure item. Column operations change the
 * shape item first and then apply the same change to every group through the breadth-first
 * UpdateGroups walk. Group and filter operations dispatch on the runtime type of the parent, and
 * some of them ask the user before moving filters. Name and icon edits reach the reflections
 * through PropertyChanged handlers that are attached when the items factory raises ColumnAdded.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TemplateConfigurationTreeView;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Holds no mutable state of its own: all fields are readonly, and every operation acts on the tree
/// items it is given.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewShapeController : IConcurrentTableViewShapeController
{
	public ConcurrentTableViewShapeController(ILifetime lifetime,
		IModalWindowService windowService, IFactory<IEnumerable<IFamilyFacadeData>, ISelectFamilyViewModel> familyFilterViewModelFactory,
		IConcurrentTableViewItemsFactory itemsFactory, IConcurrentTableViewProfileTreeFactory profileTreeFactory, IConcurrentClientRepository clientRepository)
	{
		Guard.ThrowIf.Argument.IsNull(clientRepository);
		Guard.ThrowIf.Argument.IsNull(profileTreeFactory);
		Guard.ThrowIf.Argument.IsNull(itemsFactory);
		Guard.ThrowIf.Argument.IsNull(familyFilterViewModelFactory);
		Guard.ThrowIf.Argument.IsNull(windowService);
		Guard.ThrowIf.Argument.IsNull(lifetime);
		_lifetime = lifetime;
		_windowService = windowService;
		_familyFilterViewModelFactory = familyFilterViewModelFactory;
		_itemsFactory = itemsFactory;
		_profileTreeFactory = profileTreeFactory;
		_clientRepository = clientRepository;
		// Rename and icon propagation depends on this subscription. The handler is static, so the
		// event holds no reference to this controller instance.
		itemsFactory.ColumnAdded += OnColumnAdded;
	}


	public void AddColumn(TableShapeTreeItem shapeTreeItem)
	{
		Guard.ThrowIf.Argument.IsNull(shapeTreeItem);

		// The new column is added to the shape item first. Each group then receives a reflection
		// carrying the column's name, icon and Id, and that Id is what later removes, moves and
		// renames look up.
		var column = _itemsFactory.CreateColumnItem(shapeTreeItem);
		shapeTreeItem.AddItem(column);
		UpdateGroups(group =>
		{
			var reflection = _itemsFactory.CreateReflectionItem(column.ColumnName, column.Icon, column.Id, group.ReflectionItem);
			group.ReflectionItem.AddItem(reflection);
		}, shapeTreeItem.Parent.TableStructureTreeItem);
	}

	public void RemoveColumn(TableViewColumnTreeItem item)
	{
		Guard.ThrowIf.Argument.IsNull(item);

		var shapeTreeItem = item.GetParentOrThrow<TableShapeTreeItem>();
		shapeTreeItem.Remove(item);
		UpdateGroups(group =>
		{
			// Single throws if a group has no reflection, or more than one, for this column Id.
			// Every group must therefore keep exactly one reflection per column.
			var reflectionTreeItem = group.ReflectionItem.Items.Single(x => x.Column == item.Id);
			group.ReflectionItem.Remove(reflectionTreeItem);
			// The sorting order is an immutable list, so it is rebuilt without the removed Id and
			// the record is replaced with a with-expression. This leaves no group sorting by a
			// column that no longer exists.
			if (group.ReflectionItem.ColumnsSortingOrderOfTreeItem.ColumnsSortingOrder.Contains(item.Id))
			{
				var builder = ConstantList.CreateBuilder(group.ReflectionItem.ColumnsSortingOrderOfTreeItem.ColumnsSortingOrder.AsEnumerable());
				builder.Remove(item.Id);
				group.ReflectionItem.ColumnsSortingOrderOfTreeItem = group.ReflectionItem.ColumnsSortingOrderOfTreeItem with {ColumnsSortingOrder = builder.MoveToConstant()};
			}
		}, shapeTreeItem.Parent.TableStructureTreeItem);
	}

	public void UpColumn(TableViewColumnTreeItem item)
	{
		Guard.ThrowIf.Argument.IsNull(item);

		var shapeTreeItem = item.GetParentOrThrow<TableShapeTreeItem>();
		// The column moves one step in the shape item, and each group's reflection then moves the
		// same step, so both orders stay parallel.
		shapeTreeItem.MoveUp(item);
		UpdateGroups(group =>
		{
			var reflectionTreeItem = group.ReflectionItem.Items.Single(x => x.Column == item.Id);
			group.ReflectionItem.MoveUp(reflectionTreeItem);
		}, shapeTreeItem.Parent.TableStructureTreeItem);
	}

	public void DownColumn(TableViewColumnTreeItem item)
	{
		Guard.ThrowIf.Argument.IsNull(item);

		var shapeTreeItem = item.GetParentOrThrow<TableShapeTreeItem>();
		shapeTreeItem.MoveDown(item);
		UpdateGroups(group =>
		{
			var reflectionTreeItem = group.ReflectionItem.Items.Single(x => x.Column == item.Id);
			group.ReflectionItem.MoveDown(reflectionTreeItem);
		}, shapeTreeItem.Parent.TableStructureTreeItem);
	}

	public void AddInnerGroup(TableViewConsiderableGroupTreeItem item, Window? parentWindow)
	{
		Guard.ThrowIf.Argument.IsNull(item);

		// The new group is created before the prompt. On Cancel it is simply discarded, because it
		// has not yet been attached to the tree.
		var newGroup = _itemsFactory.CreateGroupItem(item);
		// Filters must end up on the innermost level. If the outer group has filters and the user
		// confirms, they all move into the new inner group and the outer group keeps none.
		if (item.Filters.Count > 0)
		{
			var result = _windowService.ShowMessageBox(Resources.Strings.FiltersWillBeMovedToAddedGroup,
				Resources.Strings.Information, MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK, parentWindow);
			if (result == MessageBoxResult.Cancel)
			{
				return;
			}
			MoveFilters(item, newGroup);
		}
		item.AddInnerGroup(newGroup);
		// A new group starts with one reflection per existing column, which keeps the invariant
		// that UpdateGroups callbacks rely on.
		AddGroupReflectionsForAllColumns(newGroup);
	}

	public void AddGroup(TableStructureTreeItem item)
	{
		Guard.ThrowIf.Argument.IsNull(item);

		var newGroup = _itemsFactory.CreateGroupItem(item);
		item.AddConsiderableGroup(newGroup);
		AddGroupReflectionsForAllColumns(newGroup);
	}

	public void AddContentControlGroupIfNeeded(TableStructureTreeItem tableStructureTreeItem)
	{
		Guard.ThrowIf.Argument.IsNull(tableStructureTreeItem);

		// Idempotent: a table structure never gets a second content control group.
		if (tableStructureTreeItem.ContentControlGroup is not null)
		{
			return;
		}

		var newGroup = _itemsFactory.CreateContentControlGroupItem(tableStructureTreeItem);
		tableStructureTreeItem.ContentControlGroup = newGroup;
		AddGroupReflectionsForAllColumns(newGroup);
	}

	private void AddGroupReflectionsForAllColumns(TableViewGroupTreeItemBase newGroup)
	{
		// From the group, the walk goes up to the closest TableStructureTreeItem and across to its
		// sibling shape item, which lists all columns in order.
		var shapeItem = newGroup.GetSelfOrClosestParentOrThrow<TableStructureTreeItem>()
			.Parent.TableShapeTreeItem;
		foreach (var column in shapeItem.Items.ToReadOnly())
		{
			var reflection = _itemsFactory.CreateReflectionItem(column.ColumnName, column.Icon, column.Id, newGroup.ReflectionItem);
			newGroup.ReflectionItem.AddItem(reflection);
		}
	}

	private void MoveFilters(TableViewConsiderableGroupTreeItem oldGroupTreeItem, TableViewConsiderableGroupTreeItem newGroupTreeItem)
	{
		// ToArray takes a snapshot first, because RemoveFilter changes the collection being looped
		// over.
		foreach (var filter in oldGroupTreeItem.Filters.ToArray())
		{
			oldGroupTreeItem.RemoveFilter(filter);
			newGroupTreeItem.AddFilter(filter);
			// Parent is reassigned so that a later RemoveFilter dispatches to the new owner group.
			filter.Parent = newGroupTreeItem;
		}
	}

	public void RemoveGroup(TableViewConsiderableGroupTreeItem groupItem, Window? parentWindow)
	{
		Guard.ThrowIf.Argument.IsNull(groupItem);

		var parent = groupItem.Parent;
		switch (parent)
		{
			case TableStructureTreeItem structureItem:
			{
				structureItem.RemoveConsiderableGroup(groupItem);
				break;
			}
			case TableViewConsiderableGroupTreeItem parentItem:
			{
				// Example: parent P's only inner group is G, being removed, and G's only inner
				// group H has filters. After confirmation, H's filters move up to P and G is then
				// removed. If P has two inner groups, nothing is searched and no prompt appears.
				if (TryFindSingleInnerGroupWithFilters(parentItem, out var subgroupWithFilters))
				{
					var result = _windowService.ShowMessageBox(Resources.Strings.SubgroupHasFilters,
						Resources.Strings.Information, MessageBoxButton.OKCancel, MessageBoxImage.Information, MessageBoxResult.OK, parentWindow);
					if (result == MessageBoxResult.Cancel)
					{
						return;
					}
					MoveFilters(subgroupWithFilters, parentItem);
				}
				parentItem.RemoveInnerGroup(groupItem);
				break;
			}
			default:
			{
				// Any parent type other than a table structure or a considerable group is
				// rejected.
				throw new ArgumentOutOfRangeException(nameof(groupItem.Parent));
			}
		}
	}

	private bool TryFindSingleInnerGroupWithFilters(TableViewConsiderableGroupTreeItem parentItem,
		[MaybeNullWhen(false)] out TableViewConsiderableGroupTreeItem subgroupWithFilters)
	{
		subgroupWithFilters = null;
		var current = parentItem;
		// Descends only while each level has exactly one inner group, and stops at the first group
		// on the chain that has filters. The search starts at parentItem's single child, not at
		// parentItem itself.
		while (current.InnerGroups.Count == 1)
		{
			current = current.InnerGroups[index: 0];
			if (current.Filters.Count > 0)
			{
				subgroupWithFilters = current;
				return true;
			}
		}
		return false;
	}

	public bool CanUpGroup(TableViewConsiderableGroupTreeItem groupItem)
	{
		Guard.ThrowIf.Argument.IsNull(groupItem);

		var parent = groupItem.Parent;
		// A group can move up unless it is already first among its siblings, with the sibling list
		// chosen by the parent's type.
		return parent switch
		{
			TableStructureTreeItem structureParent => structureParent.ConsiderableGroups.FirstOrDefault() != groupItem,
			TableViewConsiderableGroupTreeItem groupParent => groupParent.InnerGroups.FirstOrDefault() != groupItem,
			_ => throw new ArgumentOutOfRangeException(nameof(groupItem.Parent))
		};
	}

	public bool CanDownGroup(TableViewConsiderableGroupTreeItem groupItem)
	{
		Guard.ThrowIf.Argument.IsNull(groupItem);

		var parent = groupItem.Parent;
		// The mirror of CanUpGroup: a group can move down unless it is the last of its siblings.
		return parent switch
		{
			TableStructureTreeItem structureParent => structureParent.ConsiderableGroups.LastOrDefault() != groupItem,
			TableViewConsiderableGroupTreeItem groupParent => groupParent.InnerGroups.LastOrDefault() != groupItem,
			_ => throw new ArgumentOutOfRangeException(nameof(groupItem.Parent))
		};
	}

	public void UpGroup(TableViewConsiderableGroupTreeItem groupItem)
	{
		Guard.ThrowIf.Argument.IsNull(groupItem);

		var parent = groupItem.Parent;
		// Reordering groups touches only group order; reflections are per column, so they stay
		// unchanged.
		switch (parent)
		{
			case TableStructureTreeItem structureParent:
			{
				structureParent.UpGroup(groupItem);
				break;
			}
			case TableViewConsiderableGroupTreeItem groupParent:
			{
				groupParent.UpInnerGroup(groupItem);
				break;
			}
			default:
			{
				throw new ArgumentOutOfRangeException(nameof(groupItem.Parent));
			}
		}
	}

	public void DownGroup(TableViewConsiderableGroupTreeItem groupItem)
	{
		Guard.ThrowIf.Argument.IsNull(groupItem);

		var parent = groupItem.Parent;
		switch (parent)
		{
			case TableStructureTreeItem structureParent:
			{
				structureParent.DownGroup(groupItem);
				break;
			}
			case TableViewConsiderableGroupTreeItem groupParent:
			{
				groupParent.DownInnerGroup(groupItem);
				break;
			}
			default:
			{
				throw new ArgumentOutOfRangeException(nameof(groupItem.Parent));
			}
		}
	}

	public void RemoveFilter(TableViewFilterTreeItem filterItem)
	{
		Guard.ThrowIf.Argument.IsNull(filterItem);

		var parent = filterItem.Parent;
		switch (parent)
		{
			// A filter belongs either directly to a group or to a property filter that aggregates
			// sub-filters. Each case uses that owner's own removal method.
			case TableViewGroupTreeItemBase groupParent:
			{
				groupParent.RemoveFilter(filterItem);
				break;
			}
			case TableViewPropertyFilterTreeItem aggregationParent:
			{
				aggregationParent.Remove(filterItem);
				break;
			}
			default:
			{
				throw new ArgumentOutOfRangeException(nameof(filterItem.Parent));
			}
		}
	}

	public void AddFamilyFilter(TableViewFilterTreeItem item, Window? parentWindow)
	{
		Guard.ThrowIf.Argument.IsNull(item);

		// A child lifetime scoped to this dialog is disposed when the method returns. The view
		// model receives only facades whose GetData returned non-null data.
		using var lifetime = _lifetime.CreateLifetime();
		var viewModel = _familyFilterViewModelFactory.Create(lifetime, _clientRepository.GetFamiliesData().Facades.Select(entry => entry.GetData()).WhereNotNull());
		var window = new SelectFamilyWindow(viewModel);
		// Nothing is added unless the dialog returns true and a family was actually selected.
		// Closing or cancelling leaves the filter unchanged.
		if (_windowService.ShowDialogOnOwner(window, parentWindow) == true)
		{
			var selectedFacadeData = viewModel.SelectedFamilyFacadeData;
			if (selectedFacadeData != null)
			{
				item.AddItem(_profileTreeFactory.CreateFamilyFilterSubTree(item, selectedFacadeData));
			}
		}
	}

	/// <summary>
	/// Breadth-first over all groups: with top-level groups A and B, where A has inner group A1,
	/// the visit order is A, B, A1. Each group gets the action exactly once, whatever its depth.
	/// </summary>
	private static void UpdateGroups(Action<TableViewGroupTreeItemBase> groupAction, TableStructureTreeItem structureItem)
	{
		Queue<TableViewGroupTreeItemBase> queue = new(structureItem.Items);
		while (queue.Count > 0)
		{
			var group = queue.Dequeue();
			groupAction(group);
			foreach (var innerGroup in group.InnerGroups)
			{
				queue.Enqueue(innerGroup);
			}
		}
	}

	/// <summary>
	/// Each new column item gets a PropertyChanged handler, so its later edits reach the
	/// reflections.
	/// </summary>
	private static void OnColumnAdded(ColumnItemAddedEventArgs eventArgs)
	{
		eventArgs.ColumnItem.PropertyChanged += OnColumnPropertyChanged;
	}

	private static void OnColumnPropertyChanged(object? sender, PropertyChangedEventArgs eventArgs)
	{
		if (sender is not TableViewColumnTreeItem columnItem)
		{
			return;
		}

		// Property names are compared ordinally with nameof. Changes to any property other than
		// ColumnName or Icon are ignored.
		if (string.Equals(eventArgs.PropertyName, nameof(TableViewColumnTreeItem.ColumnName), StringComparison.Ordinal))
		{
			OnColumnNameChanged(columnItem);
		}
		else if (string.Equals(eventArgs.PropertyName, nameof(TableViewColumnTreeItem.Icon), StringComparison.Ordinal))
		{
			OnColumnIconChanged(columnItem);
		}
	}

	private static void OnColumnNameChanged(TableViewColumnTreeItem columnItem)
	{
		// Throws if the column is not under a shape item. Otherwise the shape's parent leads to
		// the table structure whose groups hold the reflections.
		var shapeItem = columnItem.GetParentOrThrow<TableShapeTreeItem>();
		UpdateGroups(group =>
		{
			var reflectionTreeItem = group.ReflectionItem.Items.Single(x => x.Column == columnItem.Id);
			reflectionTreeItem.ColumnName = columnItem.ColumnName;
		}, shapeItem.Parent.TableStructureTreeItem);
	}

	private static void OnColumnIconChanged(TableViewColumnTreeItem columnItem)
	{
		// Same walk as for a rename, except that only the icon is copied to each group's
		// reflection for this column.
		var shapeItem = columnItem.GetParentOrThrow<TableShapeTreeItem>();
		UpdateGroups(group =>
		{
			var reflectionTreeItem = group.ReflectionItem.Items.Single(x => x.Column == columnItem.Id);
			reflectionTreeItem.Icon = columnItem.Icon;
		}, shapeItem.Parent.TableStructureTreeItem);
	}

	/// <summary>
	/// This is the parent from which AddFamilyFilter creates a short-lived lifetime for each
	/// dialog.
	/// </summary>
	private readonly ILifetime _lifetime;
	private readonly IModalWindowService _windowService;
	private readonly IConcurrentClientRepository _clientRepository;
	private readonly IFactory<IEnumerable<IFamilyFacadeData>, ISelectFamilyViewModel> _familyFilterViewModelFactory;
	private readonly IConcurrentTableViewItemsFactory _itemsFactory;
	private readonly IConcurrentTableViewProfileTreeFactory _profileTreeFactory;
}
