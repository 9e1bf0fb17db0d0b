using Eldeza.Collaboration.Merge.ConflictsPack;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Extensions;

namespace Eldeza.Collaboration.Merge.SessionStates;

internal sealed partial class MergeSessionMergedTransactionsConflictsState
{
	/// <summary>
	/// Runs the detectors of the current category together; a pack that still has unresolved
	/// conflicts after implicit resolution is pushed with its category.
	/// </summary>
	private bool TryDetectConflictsOfCurrentOrder(IMergeRepositoryReadAccess readAccess, out MergeConflictsOfSameCategory conflicts)
	{
		var conflictsPackBuilder = MergeConflictsPackHandler.CreateBuilder();
		foreach (var detector in _detectors[_currentDetectorsOrder])
		{
			detector.Detect(_sessionConfiguration, readAccess).ForEach(conflictsPackBuilder.Add);
		}

		if (conflictsPackBuilder.TryBuild(_resolver, _implicitResolutionChecker, out var conflictsPack) == false
			|| conflictsPack.TryGetUnresolvedConflicts(readAccess, out var unresolvedConflicts) == false)
		{
			conflicts = default;
			return false;
		}

		_conflictPacks.Push(conflictsPack);
		_conflictPackDetectorsOrders.Push(_currentDetectorsOrder);
		conflicts = new MergeConflictsOfSameCategory(unresolvedConflicts, _currentDetectorsOrder);
		return true;
	}
}
