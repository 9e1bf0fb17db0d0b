/*
 * Copies the settings of one 2D view template tree item into an existing item of the same kind: an
 * instance filter, a family filter or a property filter. Each public method checks both arguments
 * and runs a recursive first pass. That pass copies fields and records, in a queue, each
 * destination property filter paired with the source's nested instance filter. The queue is then
 * drained, and each nested instance filter is rebuilt there, so nesting is handled level by level
 * rather than by deeper recursion. New family and instance filter items are created through the
 * tree controller. Existing family filters that are not user defined are kept and reused instead
 * of being recreated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.DwgViewLayoutTemplate.Visualization.Implementation.TreeCopying.Cloner;

/// <inheritdoc />
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DwgViewTemplateTreeItemCloner : IDwgViewTemplateTreeItemCloner
{
	/// <summary>
	/// Creates the new family filter and nested instance filter items that the copy adds to the
	/// destination.
	/// </summary>
	private readonly IDwgViewTemplateTreeController _treeController;

	/// <summary>
	/// Инициализирует новый экземпляр <see cref="DwgViewTemplateTreeItemCloner"/>.
	/// </summary>
	/// <param name="treeController">Контроллер дерева настроек вида.</param>
	public DwgViewTemplateTreeItemCloner(IDwgViewTemplateTreeController treeController)
	{
		Guard.ThrowIf.Argument.IsNull(treeController);
		_treeController = treeController;
	}

	/// <inheritdoc />
	public void CloneInstanceFilterTreeItem(InstanceFilterTreeItem destinationTreeItem, InstanceFilterTreeItem sourceTreeItem)
	{
		Guard.ThrowIf.Argument.IsNull(sourceTreeItem);
		Guard.ThrowIf.Argument.IsNull(destinationTreeItem);
		var filtersWithNestedInstances = new Queue<PropertyFilterWithNestedFilter>();
		CloneInstanceFilterTreeItem(sourceTreeItem, destinationTreeItem, filtersWithNestedInstances);
		// The queue must be drained after the first pass, because only then has every destination
		// property filter of this level been queued.
		CloneInstanceFiltersNestedInPropertyFilters(filtersWithNestedInstances);
	}

	/// <inheritdoc />
	public void CloneFamilyFilterTreeItem(FamilyFilterTreeItemBase destinationTreeItem, FamilyFilterTreeItemBase sourceTreeItem)
	{
		Guard.ThrowIf.Argument.IsNull(sourceTreeItem);
		Guard.ThrowIf.Argument.IsNull(destinationTreeItem);
		var filtersWithNestedInstances = new Queue<PropertyFilterWithNestedFilter>();
		CloneFamilyFilterTreeItem(sourceTreeItem, destinationTreeItem, filtersWithNestedInstances);
		CloneInstanceFiltersNestedInPropertyFilters(filtersWithNestedInstances);
	}

	/// <inheritdoc />
	public void ClonePropertyFilterTreeItem(PropertyFilterTreeItem destinationTreeItem, PropertyFilterTreeItem sourceTreeItem)
	{
		Guard.ThrowIf.Argument.IsNull(sourceTreeItem);
		Guard.ThrowIf.Argument.IsNull(destinationTreeItem);
		var filtersWithNestedInstances = new Queue<PropertyFilterWithNestedFilter>();
		ClonePropertyFilterTreeItem(sourceTreeItem, destinationTreeItem, filtersWithNestedInstances);
		CloneInstanceFiltersNestedInPropertyFilters(filtersWithNestedInstances);
	}

	/// <summary>
	/// Breadth-first example: property A holds instance I1, and I1's family holds property B with
	/// instance I2. The first pass queues A. Draining A builds I1 and queues B, and draining B then
	/// builds I2. The loop ends once a level queues nothing new.
	/// </summary>
	private void CloneInstanceFiltersNestedInPropertyFilters(Queue<PropertyFilterWithNestedFilter> propertiesWithNestedFilters)
	{
		while (propertiesWithNestedFilters.Any())
		{
			var (destinationPropertyItem, sourceNestedInstanceFilter) = propertiesWithNestedFilters.Dequeue();
			// Each destination property filter's old contents are removed before rebuilding, so a
			// source without a nested filter leaves it empty.
			destinationPropertyItem.Clear();
			if (sourceNestedInstanceFilter is not null)
			{
				var destinationInstanceFilter = _treeController.AddInstanceFilterTo(destinationPropertyItem);
				CloneInstanceFilterTreeItem(sourceNestedInstanceFilter, destinationInstanceFilter, propertiesWithNestedFilters);
			}
		}
	}

	private void CloneInstanceFilterTreeItem(InstanceFilterTreeItem sourceTreeItem, InstanceFilterTreeItem destinationTreeItem, Queue<PropertyFilterWithNestedFilter> propertiesWithNestedFilters)
	{
		destinationTreeItem.FilterName = sourceTreeItem.FilterName;
		CloneFamilyFilters(destinationTreeItem, sourceTreeItem, propertiesWithNestedFilters);
	}

	private void CloneFamilyFilters(InstanceFilterTreeItem destinationTreeItem, InstanceFilterTreeItem sourceTreeItem, Queue<PropertyFilterWithNestedFilter> propertiesWithNestedFilters)
	{
		// Saves the destination's non-user-defined family filters by FacadeId before they are
		// cleared. ToDictionary throws if two of them share a FacadeId.
		var existingLayoutSpecificFilters = destinationTreeItem.TypedChildren
			.Where(item => !item.UserDefined)
			.ToDictionary(item => item.FacadeId);

		// Clearing removes all children, including the saved ones, which are re-added below only
		// when they are matched or left over.
		destinationTreeItem.Clear();
		foreach (var sourceFilter in sourceTreeItem.TypedChildren)
		{
			switch (sourceFilter)
			{
				// Plain family filters are always created anew and never reused.
				case FamilyFilterTreeItem:
					AddFamilyFilter(destinationTreeItem, sourceFilter, propertiesWithNestedFilters);
					break;
				case ForbiddenFamilyFilterTreeItem forbiddenItem:
					ProcessLayoutSpecificFilter(destinationTreeItem, forbiddenItem, existingLayoutSpecificFilters, propertiesWithNestedFilters);
					break;
				case ObligatoryFamilyFilterTreeItem obligatoryItem:
					ProcessLayoutSpecificFilter(destinationTreeItem, obligatoryItem, existingLayoutSpecificFilters, propertiesWithNestedFilters);
					break;
				default:
					// Any other family filter subtype stops the copy with an exception.
					throw new ArgumentOutOfRangeException(nameof(sourceFilter));
			}
		}
		// Saved filters still in the dictionary had no source filter of the same kind. Each is
		// inserted at index 0, so they come before the copied filters, with the last one
		// enumerated placed first.
		foreach (var item in existingLayoutSpecificFilters.Values)
		{
			destinationTreeItem.Insert(0, item);
		}
	}

	/// <summary>
	/// TFamilyFilter is the source filter's concrete kind. A saved filter is reused only if it is
	/// of that same kind.
	/// </summary>
	private void ProcessLayoutSpecificFilter<TFamilyFilter>(
		InstanceFilterTreeItem destinationTreeItem,
		TFamilyFilter sourceFilter,
		Dictionary<FamilyFacadeId, FamilyFilterTreeItemBase> existingLayoutSpecificFilters,
		Queue<PropertyFilterWithNestedFilter> propertiesWithNestedFilters
		)
		where TFamilyFilter : FamilyFilterTreeItemBase
	{
		// With no saved filter for this facade, a new one is created. With a match of the same
		// kind, the saved filter is re-added, overwritten and removed from the dictionary so it is
		// not inserted twice. With a match of the other kind, nothing is added, the source filter
		// is not copied, and the saved filter is restored later.
		if (!existingLayoutSpecificFilters.TryGetValue(sourceFilter.FacadeId, out var destinationFilter))
		{
			AddFamilyFilter(destinationTreeItem, sourceFilter, propertiesWithNestedFilters);
		}
		else if (destinationFilter is TFamilyFilter)
		{
			destinationTreeItem.AddItem(destinationFilter);
			CloneFamilyFilterTreeItem(sourceFilter, destinationFilter, propertiesWithNestedFilters);
			existingLayoutSpecificFilters.Remove(sourceFilter.FacadeId);
		}
	}

	private void AddFamilyFilter(InstanceFilterTreeItem destinationTreeItem, FamilyFilterTreeItemBase sourceFamilyItem, Queue<PropertyFilterWithNestedFilter> propertiesWithNestedFilters)
	{
		// The new item is built from the source's FacadeData, which lets it pass the FacadeId
		// check that follows.
		var familyFilterTreeItem = _treeController.AddFamilyFilterTo(destinationTreeItem, sourceFamilyItem.FacadeData);
		CloneFamilyFilterTreeItem(sourceFamilyItem, familyFilterTreeItem, propertiesWithNestedFilters);
	}

	private void CloneFamilyFilterTreeItem(FamilyFilterTreeItemBase source, FamilyFilterTreeItemBase destination, Queue<PropertyFilterWithNestedFilter> propertiesWithNestedFilters)
	{
		// Source and destination must have the same FacadeId, or the invariant guard throws.
		Guard.ThrowIf.Invariant.Failed(source.FacadeId == destination.FacadeId, "Attempt to clone family filters of different facades");
		destination.Condition = source.Condition;
		destination.FamilyLocation = source.FamilyLocation;
		destination.FamilyLocationLevel = source.FamilyLocationLevel;
		destination.AbsenceFamilyLocation = source.AbsenceFamilyLocation;
		foreach (var sourcePropertyFilter in source.TypedChildren)
		{
			// Property filters are matched by PropertyId, and only existing destination property
			// filters are filled in here, never created.
			var destinationPropertyFilter = destination.TypedChildren.FirstOrDefault(filter => filter.PropertyId == sourcePropertyFilter.PropertyId);
			if (destinationPropertyFilter is null)
			{
				// A missing property is skipped only when the destination is a forbidden family
				// filter. For any other kind it throws.
				if (destination is not ForbiddenFamilyFilterTreeItem)
				{
					throw new ArgumentException("Filters of the same facade have different properties");
				}
			}
			else
			{
				ClonePropertyFilterTreeItem(sourcePropertyFilter, destinationPropertyFilter, propertiesWithNestedFilters);
			}
		}
	}

	private void ClonePropertyFilterTreeItem(PropertyFilterTreeItem sourceTreeItem, PropertyFilterTreeItem destinationTreeItem, Queue<PropertyFilterWithNestedFilter> propertiesWithNestedFilters)
	{
		var expression = sourceTreeItem.PropertyFilterData.Expression;
		// The record copy keeps all other data from the source, but the expression is rebuilt with
		// a null first argument and the source's field, format, conditions and referenced-object
		// flag.
		destinationTreeItem.PropertyFilterData = sourceTreeItem.PropertyFilterData with
		{
			Expression = new DwgViewTemplatePropertyFilter(null, expression.FieldId, expression.FormatString, expression.Conditions, expression.FilterByReferencedObject),
		};
		if (!sourceTreeItem.TryGetChildFilter(out var sourceNestedInstanceFilter))
		{
			sourceNestedInstanceFilter = null;
		}
		// Every property filter is queued, even one without a nested filter, so the draining step
		// always clears its destination.
		propertiesWithNestedFilters.Enqueue(new PropertyFilterWithNestedFilter(destinationTreeItem, sourceNestedInstanceFilter));
	}

	/// <summary>
	/// Pairs a destination property filter with the source's nested instance filter, which is null
	/// when the source has none.
	/// </summary>
	private readonly record struct PropertyFilterWithNestedFilter(PropertyFilterTreeItem DestinationPropertyItem, InstanceFilterTreeItem? SourceNestedInstanceFilter);
}
