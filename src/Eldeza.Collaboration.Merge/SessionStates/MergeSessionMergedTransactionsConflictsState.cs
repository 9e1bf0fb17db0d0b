/*
 * Steps through the merge-conflict categories in the enum's numeric order and runs the detectors
 * registered for each category until one of them reports conflicts. It keeps a stack of conflict
 * packs whose resolutions can be applied, undone or rolled back. `_currentDetectorsOrder` is a
 * cursor that moves from `FirstDetectorsOrder` up to the sentinel. `TryGetUnresolvedConflicts`
 * first returns what is left in the top pack and only then moves the cursor on. A second stack
 * records a category for each pack, so undo and partial rollback can move the cursor back to that
 * category. A full rollback, or a partial one that fails, clears that stack and starts again from
 * the first category.
 */
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Extensions;
using Eldeza.Collaboration.Merge.ConflictsPack;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.VCS;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;

namespace Eldeza.Collaboration.Merge.SessionStates;

[PublicAPI]
[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed partial class MergeSessionMergedTransactionsConflictsState : IMergeSessionMergedTransactionsConflictsState
{
	private const MergeConflictsCategory FirstDetectorsOrder = MergeConflictsCategory.RemovedUsedProperty;
	/// <summary>
	/// When the cursor reaches this value, every category before it has been checked; this category
	/// and any above it get no detector list.
	/// </summary>
	private const MergeConflictsCategory DetectorsOrderSentinel = MergeConflictsCategory.InvariantViolatedDueToPreviousResolutions;

	private readonly MergeSessionConfiguration _sessionConfiguration;

	/// <summary>
	/// Holds one list for each category below the sentinel; a list may be empty when no detector
	/// declares that order.
	/// </summary>
	private readonly ConstantDictionary<MergeConflictsCategory, List<IConcurrentMergedTransactionsConflictDetector>> _detectors;

	private MergeConflictsCategory _currentDetectorsOrder = FirstDetectorsOrder;

	private readonly IConcurrentMergeConflictsResolver _resolver;

	private readonly IConcurrentMergeConflictImplicitResolutionChecker _implicitResolutionChecker;

	private readonly MergeConflictPacksStack _conflictPacks = new();

	/// <summary>
	/// Kept alongside `_conflictPacks`. Undo and partial rollback peek it, so it must not be empty
	/// when they run, or `Stack.Peek` throws `InvalidOperationException`.
	/// </summary>
	private readonly Stack<MergeConflictsCategory> _conflictPackDetectorsOrders = new();


	public MergeSessionMergedTransactionsConflictsState
	(
		MergeSessionMergedTransactionsConflictsStateParameters parameters,
		IEnumerable<IConcurrentMergedTransactionsConflictDetector> detectors,
		IConcurrentMergeConflictsResolver resolver,
		IConcurrentMergeConflictImplicitResolutionChecker implicitResolutionChecker
	)
	{
		ThrowIf.Argument.IsNull(implicitResolutionChecker, nameof(implicitResolutionChecker));
		ThrowIf.Argument.IsNull(resolver, nameof(resolver));
		ThrowIf.Argument.IsNull(detectors, nameof(detectors));

		_sessionConfiguration = parameters.SessionConfiguration;
		_detectors = BuildDetectorsDictionary(detectors);
		_resolver = resolver;
		_implicitResolutionChecker = implicitResolutionChecker;
	}


	public bool TryGetUnresolvedConflicts(IMergeRepositoryReadAccess readAccess, out MergeConflictsOfSameCategory conflicts)
	{
		ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

		// If the top pack still has unresolved conflicts, they are reported under the current
		// category and the detectors are not run again.
		if (_conflictPacks.IsEmpty == false)
		{
			if (_conflictPacks.Peek().TryGetUnresolvedConflicts(readAccess, out ConstantList<IMergeConflict> unresolvedConflicts))
			{
				conflicts = new MergeConflictsOfSameCategory(unresolvedConflicts, _currentDetectorsOrder);
				return true;
			}

			// The top pack is fully resolved, so the cursor moves past its category unless it
			// already sits on the sentinel.
			if (AllDetectorsPassed == false) _currentDetectorsOrder++; // go to next order
		}

		// loop until all categories are checked or conflicts are detected
		while (true)
		{
			if (AllDetectorsPassed)
			{
				conflicts = default;
				return false;
			}

			if (TryDetectConflictsOfCurrentOrder(readAccess, out conflicts)) return true;

			_currentDetectorsOrder++; // go to next order
		}
	}

	public void ResolveConflict(MergeConflictId conflictId, IMergeConflictResolutionData resolutionData, IMergeRepositoryWriteAccess repositoryAccess)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// Only the top pack receives the resolution, so at least one pack must already exist.
		_conflictPacks.Peek().ResolveConflict(conflictId, resolutionData, repositoryAccess);
	}


	public void UndoResolutionsInCurrentConflictsPack(int count, IMergeRepositoryWriteAccess repositoryAccess)
	{
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		// The cursor may already have moved past the latest pack's category, so it is set back to
		// that category before undoing.
		SetLastConflictsPackOrder();
		_conflictPacks.Peek().UndoResolutions(count, repositoryAccess);
	}


	public void Rollback(IDataProviderWriteAccess dataWriteAccess)
	{
		ThrowIf.Argument.IsNull(dataWriteAccess, nameof(dataWriteAccess));

		_conflictPacks.Rollback(dataWriteAccess);
		// After a full rollback no packs are left, so detection starts again from the first
		// category.
		DropDetectorsOrders();
	}

	public bool TryRollbackTo(ConstantSet<MergeConflictId> conflictsPack, IDataProviderWriteAccess dataWriteAccess)
	{
		ThrowIf.Argument.IsStructNotInitialized(conflictsPack.IsValid, nameof(conflictsPack));
		ThrowIf.Argument.IsNull(dataWriteAccess, nameof(dataWriteAccess));

		if (_conflictPacks.TryRollbackToEqualPack(conflictsPack, dataWriteAccess) == false)
		{
			// Failure resets the cursor and clears the recorded categories, so the next call runs
			// every category from the start.
			DropDetectorsOrders();
			return false;
		}

		// Drops recorded categories until there are no more of them than packs. For example, 5
		// recorded and 3 packs left pops 2; if there are already fewer, nothing is popped.
		while (_conflictPackDetectorsOrders.Count - _conflictPacks.Count is var delta && delta > 0)
		{
			_conflictPackDetectorsOrders.Pop();
		}

		SetLastConflictsPackOrder();
		return true;
	}

	public int GetTotalResolvingTransactionsCount() => _conflictPacks.GetTotalResolvingTransactionsCount();


	private bool AllDetectorsPassed => _currentDetectorsOrder == DetectorsOrderSentinel;

	private void SetLastConflictsPackOrder() => _currentDetectorsOrder = _conflictPackDetectorsOrders.Peek();

	private void DropDetectorsOrders()
	{
		_conflictPackDetectorsOrders.Clear();
		_currentDetectorsOrder = FirstDetectorsOrder;
	}

	private static ConstantDictionary<MergeConflictsCategory, List<IConcurrentMergedTransactionsConflictDetector>> BuildDetectorsDictionary(IEnumerable<IConcurrentMergedTransactionsConflictDetector> detectors)
	{
		// `Enum.GetValues` returns the values sorted by their underlying numbers, which gives the
		// category order.
		var detectorsOrders = Enum.GetValues(typeof(MergeConflictsCategory)).Cast<MergeConflictsCategory>().ToArray();
		var builder = ConstantDictionary.CreateBuilder<MergeConflictsCategory, List<IConcurrentMergedTransactionsConflictDetector>>(detectorsOrders.Length);

		foreach (MergeConflictsCategory category in detectorsOrders)
		{
			// Only categories below the sentinel get a list.
			if (category < DetectorsOrderSentinel) builder.Add(category, new List<IConcurrentMergedTransactionsConflictDetector>());
		}

		foreach (var detector in detectors)
		{
			// A detector's `Order` must be a category below the sentinel, because only those
			// categories have a list in the builder.
			builder[detector.Order].Add(detector);
		}

		return builder.MoveToConstant();
	}
}

internal readonly record struct MergeSessionMergedTransactionsConflictsStateParameters(MergeSessionConfiguration SessionConfiguration);
