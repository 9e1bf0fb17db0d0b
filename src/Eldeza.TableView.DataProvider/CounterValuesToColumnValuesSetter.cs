/*
 * Writes counter values into the nodes of a finished table view tree by walking it depth first
 * with an explicit stack of deferred actions bound to one counter provider. For each inner group
 * it schedules starting that group's counter, then each instance node in order with an increment
 * between neighbours. The resets of all inner groups are scheduled to run after their subtrees.
 * Computing a node writes its column values, advances the global counter and schedules the node's
 * own children, which therefore run before the next increment.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider.Tree;

namespace Eldeza.TableView.DataProvider;

internal sealed class CounterValuesToColumnValuesSetter
{
	private delegate void GroupOfInstancesNodeAction(IGroupOfInstancesNodeWithInnerGroups group, InstanceId? id);

	private readonly GroupOfInstancesNodeAction _calculateNodeAndPushChildrenAction;
	private readonly GroupOfInstancesNodeAction _incrementAction;
	private readonly GroupOfInstancesNodeAction _initializeAction;
	/// <summary>
	/// Each entry carries either a node or a group id, whichever its action uses.
	/// </summary>
	private readonly Stack<(IGroupOfInstancesNodeWithInnerGroups? group, InstanceId? id, GroupOfInstancesNodeAction? action)> _stack;
	private readonly GroupOfInstancesNodeAction _resetAction;

	internal CounterValuesToColumnValuesSetter(CounterValueProvider counterProvider)
	{
		Guard.ThrowIf.Argument.IsNull(counterProvider);

		_stack = new Stack<(IGroupOfInstancesNodeWithInnerGroups? group, InstanceId? id, GroupOfInstancesNodeAction? action)>();
		_initializeAction = (_, groupId) =>
		{
			Guard.ThrowIf.Argument.IsNull(groupId);
			counterProvider.Start(groupId.Value);
		};
		_resetAction = (_, groupId) =>
		{
			Guard.ThrowIf.Argument.IsNull(groupId);
			counterProvider.Reset(groupId.Value);
		};
		_incrementAction = (_, groupId) =>
		{
			Guard.ThrowIf.Argument.IsNull(groupId);
			counterProvider.IncrementCounter(groupId.Value);
		};
		_calculateNodeAndPushChildrenAction = (group, _) =>
		{
			Guard.ThrowIf.Argument.IsNull(group);
			group.UpdateColumnValues(counterProvider);
			counterProvider.IncrementGlobalCounter();
			PushChildren(group);
		};
	}

	public void Set(TableViewTreeStructure table)
	{
		Guard.ThrowIf.Argument.IsNull(table);

		// Root is pushed last, so its subtree is processed before the missing-data subtree.
		PushChildren(table.MissingDataRoot);
		PushChildren(table.Root);

		while (_stack.Any())
		{
			var (group, id, action) = _stack.Pop();
			action?.Invoke(group, id);
		}
	}

	private void PushChildren(IGroupOfInstancesNodeWithInnerGroups group)
	{
		for (var i = group.InnerGroups.Count - 1; i >= 0; i--)
		{
			var innerGroup = group.InnerGroups[i];
			// Resets are pushed first, so they pop only after every inner group's nodes and all
			// their descendants are done.
			_stack.Push((null, innerGroup.GroupId, _resetAction));
		}

		for (var i = group.InnerGroups.Count - 1; i >= 0; i--)
		{
			var innerGroup = group.InnerGroups[i];
			if (innerGroup.GroupsOfInstances.IsEmpty)
			{
				continue;
			}

			var firstLevelNesting = false;
			for (var innerGroupIndex = innerGroup.GroupsOfInstances.Count - 1; innerGroupIndex >= 0; innerGroupIndex--)
			{
				// Trace for nodes A, B and C: the pops run start, A, increment, B, increment, C.
				// So A gets the start value, B one more and C two more.
				if (firstLevelNesting)
				{
					_stack.Push((null, innerGroup.GroupId, _incrementAction));
				}

				_stack.Push((innerGroup.GroupsOfInstances[innerGroupIndex], null, _calculateNodeAndPushChildrenAction));
				firstLevelNesting = true;
			}

			_stack.Push((null, innerGroup.GroupId, _initializeAction));
		}
	}
}
