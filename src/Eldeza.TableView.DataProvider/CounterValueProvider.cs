/*
 * Holds the mutable counters used while numbering table view rows: one global counter, which
 * starts at the profile's configured value, and one nullable counter per group id. The constructor
 * walks every root group and its nested groups breadth first, followed by the optional standard
 * group. For each group it registers the id with a null value and records its initial value,
 * setting method and previous sibling. A null value means the counter is not started, so a counter
 * must be started before it is incremented, and Reset puts it back to null.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Functional;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.DataProvider;

internal sealed partial class CounterValueProvider : ICounterValueProvider
{
	private const int DependentCounterInitialOffset = 1;

	/// <summary>
	/// Null marks a counter that is registered but not started; an id missing from the map is
	/// unknown.
	/// </summary>
	private readonly Dictionary<InstanceId, int?> _counterValues = new();
	private readonly InstanceId _globalCounterId;
	private readonly ConstantDictionary<InstanceId, CounterProperties> _countersProperties;

	private int _globalCounter;

	public CounterValueProvider(InstanceId profileProductId, TableViewProfile tableViewProfile)
	{
		Guard.ThrowIf.Argument.IsNull(tableViewProfile);

		_globalCounterId = profileProductId;
		_globalCounter = tableViewProfile.GlobalCounterInitialValue;

		var countersPropertiesBuilder = ConstantDictionary.CreateBuilder<InstanceId, CounterProperties>();
		TraverseGroups(
			tableViewProfile.RootGroups,
			groupSequence =>
			{
				var (previousGroupOfSameNestingLevel, currentGroup) = groupSequence;
				// Add throws on a repeated id, so group ids must be unique across the whole tree,
				// the standard group included.
				_counterValues.Add(currentGroup.Id, null);

				// The first group at each nesting level has no previous sibling and gets None.
				var optionalPreviousGroupId =
					previousGroupOfSameNestingLevel.HasValue ? (Optional<InstanceId>) previousGroupOfSameNestingLevel.Value.Id : Optional<InstanceId>.None;

				var initialValue = GetInitialCounterValue(currentGroup);
				countersPropertiesBuilder.Add(
					groupSequence.Group.Id,
					new CounterProperties(initialValue, currentGroup.InitialValueSettingMethod, optionalPreviousGroupId));
			});

		var standardGroup = tableViewProfile.ContentControl.StandardGroup;
		if (standardGroup is not null)
		{
			_counterValues.Add(standardGroup.Id, null);
			countersPropertiesBuilder.Add(
				standardGroup.Id,
				new CounterProperties(standardGroup.InitialCounterValue, standardGroup.InitialValueSettingMethod, Optional<InstanceId>.None));
		}

		_countersProperties = countersPropertiesBuilder.MoveToConstant();
	}

	#region ICounterValueProvider Members

	public void IncrementCounter(InstanceId counterId)
	{
		// Unknown ids and unstarted counters both throw; a started counter holding 5 becomes 6.
		if (!_counterValues.TryGetValue(counterId, out var currentCounterValue))
		{
			throw new ArgumentException($"Unknown counter id {counterId}");
		}

		if (currentCounterValue is null)
		{
			throw new ArgumentException($"Uninitialized counter {counterId}");
		}

		_counterValues[counterId] = currentCounterValue + 1;
	}

	public void IncrementGlobalCounter()
	{
		_globalCounter++;
	}

	public void Reset(InstanceId counterId)
	{
		if (!_counterValues.ContainsKey(counterId))
		{
			throw new ArgumentException($"Unknown counter id {counterId}");
		}

		// The id stays registered, but incrementing it throws until the counter is started again.
		_counterValues[counterId] = null;
	}

	#endregion

	/// <summary>
	/// Breadth-first walk: every root group is queued with its left sibling, then each dequeued
	/// group's inner groups are queued with their own left siblings. As a result, the handler sees
	/// all root groups before any nested group.
	/// </summary>
	private static void TraverseGroups(ConstantList<TableViewGroup> groups, Action<GroupSequence> handler)
	{
		var queue = new Queue<GroupSequence>();
		for (var i = 0; i < groups.Count; i++)
		{
			var currentGroup = groups[i];
			var mostRecentGroup = GetGroupOrNone(groups, i - 1);
			queue.Enqueue(new GroupSequence(mostRecentGroup, currentGroup));
		}

		while (queue.Any())
		{
			var groupHistory = queue.Dequeue();
			handler(groupHistory);

			var group = groupHistory.Group;
			var innerGroupCount = group.InnerGroups.Count;
			for (var index = 0; index < innerGroupCount; index++)
			{
				var subordinateGroup = group.InnerGroups[index];
				var previousGroupOfSameNestingLevel = GetGroupOrNone(group.InnerGroups, index - 1);
				queue.Enqueue(new GroupSequence(previousGroupOfSameNestingLevel, subordinateGroup));
			}
		}
	}

	/// <summary>
	/// Example: a group with the default method and a configured value of 10 gets 10, while any
	/// other method gets 1 whatever value is configured.
	/// </summary>
	private int GetInitialCounterValue(TableViewGroup group) =>
		group.InitialValueSettingMethod != default(InitialValueSettingMethod)
			? DependentCounterInitialOffset
			: group.InitialCounterValue;

	/// <summary>
	/// Indexes out of range, such as -1 for the first group at a level, give None.
	/// </summary>
	private static Optional<TableViewGroup> GetGroupOrNone(ConstantList<TableViewGroup> groups, int groupIndex) =>
		groupIndex < 0 || groupIndex >= groups.Count
			? Optional<TableViewGroup>.None
			: groups[groupIndex];

#region Nested type: CounterProperties

	private readonly record struct CounterProperties(
		int InitialValue,
		InitialValueSettingMethod IncrementingPolicy,
		Optional<InstanceId> PreviousGroupOfSameNestingLevel)
	{
	}

#endregion

#region Nested type: GroupSequence

	private readonly record struct GroupSequence(Optional<TableViewGroup> PreviousGroupOfSameNestingLevel, TableViewGroup Group)
	{
	}

#endregion
}
