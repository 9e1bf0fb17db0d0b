/*
 * Builds the tree behind a table view from a profile's group hierarchy and the instances already
 * assigned to each group. Groups are walked breadth-first. Each group gets a node under every row
 * of its parent, holding that parent row's instances that also belong to the group. The instances
 * are split into rows either one per instance or by equal grouping values, and each row gets its
 * column values up front. After the tree is filled, optional content checks mark duplicated rows,
 * add a missing-data branch and set the status flags. Counter values are applied last.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Prisarix.Common.Guard;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// One instance per lifetime scope tagged with IProjectLifetimeTag. It holds only the three
/// injected services, so each Build call keeps its working state in locals.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewTreeStructureBuilder : IConcurrentTableViewTreeStructureBuilder
{
	private readonly IConcurrentColumnValueEvaluator _columnValueEvaluator;
	private readonly ITableViewColumnAggregator _columnAggregator;
	private readonly ITableViewStructureContentValidator _contentValidator;

	public ConcurrentTableViewTreeStructureBuilder(
		IConcurrentColumnValueEvaluator columnValueEvaluator,
		ITableViewColumnAggregator columnAggregator,
		ITableViewStructureContentValidator contentValidator)
	{
		Guard.ThrowIf.Argument.IsNull(contentValidator, nameof(contentValidator));
		Guard.ThrowIf.Argument.IsNull(columnAggregator, nameof(columnAggregator));
		Guard.ThrowIf.Argument.IsNull(columnValueEvaluator, nameof(columnValueEvaluator));

		_columnValueEvaluator = columnValueEvaluator;
		_columnAggregator = columnAggregator;
		_contentValidator = contentValidator;
	}


	/// <summary>
	/// The steps must run in this order: fill, then validate, then set counters. Validation reads
	/// the filled tree and adds the missing-data branch before counter values are set.
	/// profileProductId is not null-checked and only reaches CounterValueProvider.
	/// </summary>
	public TableViewTreeStructure Build(InstanceId profileProductId,
		TableViewProfile tableViewProfile,
		InstancesInGroups instancesInGroups, 
		IPropertyValueInfoProvider valueInfoProvider,
		CancellationToken cancellationToken)
	{
		Guard.ThrowIf.Argument.IsNull(valueInfoProvider, nameof(valueInfoProvider));
		Guard.ThrowIf.Argument.IsNull(instancesInGroups, nameof(instancesInGroups));
		Guard.ThrowIf.Argument.IsNull(tableViewProfile, nameof(tableViewProfile));

		// Cancellation is checked here and once per group in the fill loop. Validation and counter
		// setting are not interrupted.
		cancellationToken.ThrowIfCancellationRequested();

		var table = new TableViewTreeStructure(tableViewProfile);
		FillTableViewStructureRootWithGroupedInstances(tableViewProfile, table.Root, 
			instancesInGroups, valueInfoProvider, cancellationToken);
		ValidateTableContentIfNeeded(table, tableViewProfile, instancesInGroups, valueInfoProvider);

		var counterValueProvider = new CounterValueProvider(profileProductId, table.TableViewProfile);
		var counterValuesSetter = new CounterValuesToColumnValuesSetter(counterValueProvider);
		counterValuesSetter.Set(table);

		return table;
	}

	/// <summary>
	/// A queue gives breadth-first order. Example: root group A has inner group B, and A produces
	/// two rows. B is then enqueued twice, once per row, and each B node only sees the instances of
	/// its own parent row. comparerPerGroup makes every node built for the same group id share one
	/// comparer.
	/// </summary>
	private void FillTableViewStructureRootWithGroupedInstances(TableViewProfile tableViewProfile, 
		IGroupOfInstancesNodeWithInnerGroups tableRoot,
		InstancesInGroups instancesInGroups, 
		IPropertyValueInfoProvider valueInfoProvider, 
		CancellationToken cancellationToken)
	{
		var comparerPerGroup = new Dictionary<InstanceId, IColumnValuesComparer>();

		var groupsToProcess = new Queue<GroupToProcess>();
		foreach (var rootGroup in tableViewProfile.RootGroups)
		{
			groupsToProcess.Enqueue(new GroupToProcess(rootGroup, tableRoot, IsRoot: true));
		}
		while (groupsToProcess.Any())
		{
			cancellationToken.ThrowIfCancellationRequested();
			var groupToProcess = groupsToProcess.Dequeue();
			var (group, parentNode, _) = groupToProcess;

			var currentNode = BuildGroupedInstancesNode(group, comparerPerGroup);
			// The node is attached before rows are added. A group with no matching instances still
			// leaves an empty node in the tree.
			parentNode.AddInnerGroup(currentNode);

			var instancesInGroup = GetInstancesConstrainedByParentNode(instancesInGroups, groupToProcess);
			foreach (var (instances, preCalculatedValues) in GroupUpInstances(instancesInGroup, group, valueInfoProvider))
			{
				var groupOfInstancesNodeWithInnerGroups = new GroupOfInstancesNodeWithInnerGroups(instances, preCalculatedValues);
				currentNode.AddGroupOfInstances(groupOfInstancesNodeWithInnerGroups);
				foreach (var childGroup in group.InnerGroups)
				{
					// Inner groups are queued per row, not per group. A group whose parent
					// produced no rows is never processed.
					groupsToProcess.Enqueue(new GroupToProcess(childGroup, groupOfInstancesNodeWithInnerGroups));
				}
			}
		}
	}

	/// <summary>
	/// Root groups use their instance set as is. Any deeper group gets the intersection of its
	/// parent row's instances with its own group set, in the parent row's order.
	/// </summary>
	private static InstancesCollection GetInstancesConstrainedByParentNode(InstancesInGroups instancesInGroups, GroupToProcess groupToProcess)
	{
		var instancesInGroup = instancesInGroups.GetInstancesByGroupId(groupToProcess.Group.Id);

		if (groupToProcess.IsRoot) // optimization to avoid unnecessary allocations
		{
			return instancesInGroup;
		}

		var instancesCollection = groupToProcess.ParentNode.Instances;

		// The parent row's count is an upper bound on the intersection size.
		var builder = new InstancesCollectionBuilder(instancesCollection.Count);
		foreach (var (id, instance) in instancesCollection.Instances)
		{
			if (instancesInGroup.Instances.ContainsKey(id))
			{
				builder.Add(id, instance);
			}
		}

		return builder.MoveToInstancesCollection();
	}

	/// <summary>
	/// Runs only when filtering by a standard group is enabled. contentControlFailed is true when
	/// at least one lost-instance row was added under missingDataRoot.
	/// </summary>
	private void FillTableViewStructureMissingDataRoot(TableViewProfile tableViewProfile, 
		ReadOnlyList<GroupedInstancesNode> usedInstancesGroups,
		IGroupOfInstancesNodeWithInnerGroups missingDataRoot, 
		InstancesInGroups instancesInGroups,
		IPropertyValueInfoProvider valueInfoProvider,
		out bool contentControlFailed)
	{
		contentControlFailed = false;
		if (tableViewProfile.ContentControl.StandardGroup is not null &&
			tableViewProfile.ContentControl.ControlElementsFilteringByStandard)
		{
			var grouped = BuildGroupedMissingInstancesNode(usedInstancesGroups, 
				tableViewProfile.ContentControl.StandardGroup, instancesInGroups, valueInfoProvider);
			
			missingDataRoot.AddInnerGroup(grouped);

			contentControlFailed = grouped.GroupsOfInstances.Any();
		}
	}

	/// <summary>
	/// Status starts at Ok and the checks OR flags into it, so both DuplicatedRows and
	/// LostInstances can be set together.
	/// </summary>
	private void ValidateTableContentIfNeeded(TableViewTreeStructure table, TableViewProfile tableViewProfile,
		InstancesInGroups instancesInGroups, IPropertyValueInfoProvider valueInfoProvider)
	{
		var status = TableViewContentControlStatus.Ok;
		if (tableViewProfile.ContentControl.ControlElementsDuplication)
		{
			status |= _contentValidator.MarkLeafGroupsIfHaveDuplication(table) ? 
				TableViewContentControlStatus.DuplicatedRows : 0;
		}

		var contentControlGroup = tableViewProfile.ContentControl.StandardGroup;
		if (tableViewProfile.ContentControl.ControlElementsFilteringByStandard &&
			contentControlGroup is not null)
		{
			var instancesInGroup = instancesInGroups.GetInstancesByGroupId(contentControlGroup.Id);
			// The validator marks leaf rows before the missing-data branch is built. Its result
			// alone is enough to raise LostInstances.
			var columnsFound = _contentValidator
				.MarkLeafGroupsIfHaveUnnecessaryInstances(table, instancesInGroup);

			// Only the nodes directly under the root are given as the used groups for
			// lost-instance detection.
			FillTableViewStructureMissingDataRoot(tableViewProfile, table.Root.InnerGroups, 
				table.MissingDataRoot, instancesInGroups, valueInfoProvider, out var contentControlFailed);

			status |= (contentControlFailed || columnsFound) ? TableViewContentControlStatus.LostInstances : 0;
		}

		table.ContentControlStatus = status;
	}

	private static GroupedInstancesNode BuildGroupedInstancesNode(TableViewGroup group, 
		Dictionary<InstanceId, IColumnValuesComparer> comparerPerGroup)
	{
		// The comparer is created only the first time a group id is seen and reused after that.
		var comparer = comparerPerGroup.GetOrAdd(group.Id, 
			() => new ColumnValuesComparer(group.ColumnsSortingOrder, group.Reflections));
		return BuildGroupedInstancesNode(group, comparer);
	}

	private static GroupedInstancesNode BuildGroupedInstancesNode(TableViewGroup group, 
		IColumnValuesComparer comparer)
	{
		return new GroupedInstancesNode(comparer, group.Id,
			group.NumberOfEmptyRowsBeforeSubGroups, group.NumberOfEmptyRowsAfterSubGroups);
	}

	/// <summary>
	/// GroupUp false gives one row per instance. GroupUp true merges instances whose grouping
	/// values are equal.
	/// </summary>
	private IEnumerable<SubGroupParameters> GroupUpInstances(InstancesCollection instancesInGroup, TableViewGroup group, 
		IPropertyValueInfoProvider valueInfoProvider)
	{
		if (!@group.GroupUp)
		{
			return ToSingleInstanceSubgroups(group, instancesInGroup, valueInfoProvider);
		}

		return GroupByFieldValues(instancesInGroup, group, valueInfoProvider);
	}

	/// <summary>
	/// Lists the standard group's instances that are not marked as found in the given top-level
	/// nodes. Each such instance ends up in a row flagged DeleteThisGroup. This node uses its own
	/// comparer, not the shared per-group dictionary.
	/// </summary>
	private GroupedInstancesNode BuildGroupedMissingInstancesNode(
		ReadOnlyList<GroupedInstancesNode> usedInstancesGroups,
		TableViewGroup contentControlGroup,
		InstancesInGroups instancesInGroups, 
		IPropertyValueInfoProvider valueInfoProvider)
	{
		var instancesCollection = instancesInGroups.GetInstancesByGroupId(contentControlGroup.Id);
		var lostInstancesDetector = new LostInstancesDetector(instancesCollection);
		foreach (var columns in usedInstancesGroups)
		{
			lostInstancesDetector.MarkInstancesAsFound(columns.GroupsOfInstances);
		}

		var comparer = new ColumnValuesComparer(contentControlGroup.ColumnsSortingOrder, contentControlGroup.Reflections);
		var currentNode = BuildGroupedInstancesNode(contentControlGroup, comparer);

		// Lost instances go through the same GroupUp rules as ordinary groups, so they may appear
		// one per row or merged.
		foreach (var (instances, preCalculatedValues) in GroupUpInstances(
			instancesCollection.Filter(id => lostInstancesDetector.IsLost(id)), 
			contentControlGroup, valueInfoProvider))
		{
			var groupOfInstancesNodeWithInnerGroups = new GroupOfInstancesNodeWithInnerGroups(instances, 
				preCalculatedValues, RowFieldValidationStatus.DeleteThisGroup);
			currentNode.AddGroupOfInstances(groupOfInstancesNodeWithInnerGroups);
		}

		return currentNode;
	}

	/// <summary>
	/// This is a lazy iterator: grouping values are computed only while the caller enumerates the
	/// result.
	/// </summary>
	private IEnumerable<SubGroupParameters> GroupByFieldValues(InstancesCollection instancesCollection, 
		TableViewGroup group,
		IPropertyValueInfoProvider valueInfoProvider)
	{
		var groupingValuesBuilder = new GroupingValuesBuilder(group, _columnValueEvaluator, valueInfoProvider);

		// With no grouping columns, the whole collection becomes one row.
		if (groupingValuesBuilder.GroupingColumnsCount == 0)
		{
			if (instancesCollection.Count == 0)
			{
				// An empty collection yields no row, which keeps GetColumnValue's non-empty
				// invariant.
				yield break;
			}

			yield return new SubGroupParameters(instancesCollection, 
				GetColumnsValues(group, instancesCollection, valueInfoProvider));
		}
		else
		{
			// Rows are keyed by GroupingValues equality. Example: instances with values X, X and Y
			// give two rows, of two instances and one. Rows come out in dictionary enumeration
			// order, and the node's comparer handles sorting.
			var instancesPerGroupingValues = new Dictionary<GroupingValues, InstancesCollectionBuilder>();
			foreach (var (id, instance) in instancesCollection.Instances)
			{
				var groupingValues = groupingValuesBuilder.Build(instance);
				// TryAdd leaves the first instance in place if the same id shows up again.
				instancesPerGroupingValues.GetOrAdd(groupingValues, () => new InstancesCollectionBuilder(0)).TryAdd(id, instance);
			}

			foreach (var (key, value) in instancesPerGroupingValues)
			{
				var instancesGroup = value.MoveToInstancesCollection();
				var columnValues = GetColumnsValues(group, key, instancesGroup, valueInfoProvider);

				yield return new SubGroupParameters(instancesGroup, columnValues);
			}
		}
	}

	/// <summary>
	/// Wrapping each instance in its own collection meets the single-instance requirement of
	/// OutputTheValue columns.
	/// </summary>
	private IEnumerable<SubGroupParameters> ToSingleInstanceSubgroups(TableViewGroup group, 
		InstancesCollection instancesInGroup, 
		IPropertyValueInfoProvider valueInfoProvider)
	{
		foreach (var (id, instance) in instancesInGroup.Instances)
		{
			var instances = InstancesCollection.Create(id, instance);
			yield return new SubGroupParameters(instances, GetColumnsValues(group, instances, valueInfoProvider));
		}
	}

	/// <summary>
	/// Used for grouped rows. An OutputTheValue column takes its text from the grouping key under
	/// FamilyIdOfReflection instead of evaluating an instance, because the row may hold many
	/// instances. GetValueOrThrow throws if that family is not one of the grouping columns.
	/// </summary>
	private ConstantList<ColumnValueWithoutCounterValues> GetColumnsValues(TableViewGroup group, 
		GroupingValues groupingValues, InstancesCollection instances, 
		IPropertyValueInfoProvider valueInfoProvider)
	{
		var builder = ConstantList.CreateBuilder<ColumnValueWithoutCounterValues>(group.Reflections.Count);

		foreach (var reflection in group.Reflections)
		{
			var columnId = reflection.FamilyIdOfReflection;
			var columnValue = reflection.JoinType switch
			{
				JoinType.OutputTheValue => new ColumnValueWithoutCounterValues(reflection.ColumnId,
					groupingValues.GetValueOrThrow(columnId), reflection.Mask.CounterIdentifiers),
				_ => GetColumnValue(reflection, instances, valueInfoProvider)
			};

			builder.Add(columnValue);
		}

		return builder.MoveToConstant();
	}

	/// <summary>
	/// Every reflection goes through GetColumnValue here, so an OutputTheValue column requires the
	/// collection to hold exactly one instance.
	/// </summary>
	private ConstantList<ColumnValueWithoutCounterValues> GetColumnsValues(TableViewGroup group, 
		InstancesCollection values, IPropertyValueInfoProvider valueInfoProvider)
	{
		var builder = ConstantList.CreateBuilder<ColumnValueWithoutCounterValues>(group.Reflections.Count);

		foreach (var reflection in group.Reflections)
		{
			builder.Add(GetColumnValue(reflection, values, valueInfoProvider));
		}

		return builder.MoveToConstant();
	}

	/// <summary>
	/// Sum uses the aggregator's string with the post-summation counter ids. Count is the instance
	/// count as text, for example "3" for three instances, with no counters. OutputTheValue
	/// evaluates the single instance with the mask's counters. Any other join type throws.
	/// </summary>
	private ColumnValueWithoutCounterValues GetColumnValue(TableViewColumnReflection reflection, 
		InstancesCollection instances,
		IPropertyValueInfoProvider valueInfoProvider)
	{
		Guard.ThrowIf.Invariant.Failed(instances.Count != 0, "Value evaluated for empty group");

		var (value, counterIdentifiers) = reflection.JoinType switch
		{
			JoinType.Sum => (_columnAggregator.GetAggregationString(reflection, 
				instances, valueInfoProvider), reflection.PostSummationMask.CounterIds),
			JoinType.Count => (instances.Count.ToString(), ConstantList<InstanceId>.Empty),
			JoinType.OutputTheValue => (EvaluateValue(), reflection.Mask.CounterIdentifiers),
			_ => throw new ArgumentOutOfRangeException()
		};

		// Called only from the OutputTheValue branch, so the single-instance check applies to that
		// join type alone.
		string EvaluateValue()
		{
			Guard.ThrowIf.Invariant.Failed(instances.Count == 1, "Value evaluated for multiple instances without grouping, " +
				"so result is inconsistent");
			return _columnValueEvaluator.EvaluateOrGetError(reflection,
				instances.Values.Single(), valueInfoProvider);
		}
		
		return new ColumnValueWithoutCounterValues(reflection.ColumnId, value, counterIdentifiers);
	}

	/// <summary>
	/// IsRoot is set only for profile root groups. It lets the instance lookup skip the
	/// intersection with a parent row.
	/// </summary>
	private readonly record struct GroupToProcess(
		TableViewGroup Group, 
		IGroupOfInstancesNodeWithInnerGroups ParentNode, 
		bool IsRoot = false);

	/// <summary>
	/// The instances of one row and its column values, computed before counters are known.
	/// </summary>
	private readonly record struct SubGroupParameters(
		InstancesCollection Instances, 
		ConstantList<ColumnValueWithoutCounterValues> PreCalculatedValues);
}
