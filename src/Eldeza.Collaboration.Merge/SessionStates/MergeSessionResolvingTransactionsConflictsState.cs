/*
 * Detects and tracks conflicts that come from the transactions written while earlier conflicts
 * were resolved. The work runs in rounds. The first round inspects the last
 * `_previousStateTransactionsCount` transactions. Each later round inspects the transactions the
 * fully resolved top pack wrote. Any new conflicts become a new pack on the stack, so this repeats
 * until a round finds nothing. Every reported conflict is labelled
 * `InvariantViolatedDueToPreviousResolutions`. Resolving, undo and rollback are passed to the top
 * pack or the pack stack; there are no category orders to restore.
 */
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.Constant.List;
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
internal sealed class MergeSessionResolvingTransactionsConflictsState : IMergeSessionResolvingTransactionsConflictsState
{
	private readonly MergeSessionConfiguration _sessionConfiguration;

	/// <summary>
	/// Gives the size of the first round of inspection; zero means the first call finds nothing and
	/// returns false.
	/// </summary>
	private readonly int _previousStateTransactionsCount;

	private readonly IReadOnlyList<IConcurrentResolvingTransactionsConflictDetector> _detectors;

	private readonly IConcurrentMergeConflictsResolver _resolver;

	private readonly IConcurrentMergeConflictImplicitResolutionChecker _implicitResolutionChecker;

	private readonly MergeConflictPacksStack _conflictPacks = new();


	public MergeSessionResolvingTransactionsConflictsState
	(
		MergeSessionResolvingTransactionsConflictsStateParameters stateParameters,
		IReadOnlyList<IConcurrentResolvingTransactionsConflictDetector> detectors,
		IConcurrentMergeConflictsResolver resolver,
		IConcurrentMergeConflictImplicitResolutionChecker implicitResolutionChecker
	)
	{
		ThrowIf.Argument.IsNull(implicitResolutionChecker, nameof(implicitResolutionChecker));
		ThrowIf.Argument.IsNull(resolver, nameof(resolver));
		ThrowIf.Argument.IsNull(detectors, nameof(detectors));

		(_sessionConfiguration, _previousStateTransactionsCount) = stateParameters;
		_detectors = detectors;
		_resolver = resolver;
		_implicitResolutionChecker = implicitResolutionChecker;
	}


	public bool TryGetUnresolvedConflicts(IMergeRepositoryReadAccess readAccess, out MergeConflictsOfSameCategory conflicts)
	{
		ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

		// With no pack yet, the transactions from the previous state are inspected.
		if (_conflictPacks.IsEmpty) return TryDetectConflicts(readAccess, _previousStateTransactionsCount, out conflicts);

		var topConflictsPack = _conflictPacks.Peek();
		if (topConflictsPack.TryGetUnresolvedConflicts(readAccess, out var unresolvedConflicts))
		{
			// Resolving conflicts are all of the category of invariants violated by earlier resolutions.
			conflicts = new MergeConflictsOfSameCategory(unresolvedConflicts, MergeConflictsCategory.InvariantViolatedDueToPreviousResolutions);
			return true;
		}

		// The top pack is fully resolved, so the transactions it wrote are inspected next. For
		// example, if resolving it wrote 2 transactions, the detectors see the last 2. If it wrote
		// none, the call returns false and the pack stays on top.
		int newResolvingTransactionsCount = topConflictsPack.ResolvingTransactionsCount;
		return TryDetectConflicts(readAccess, newResolvingTransactionsCount, out conflicts);
	}

	public void ResolveConflict(MergeConflictId conflictId, IMergeConflictResolutionData resolutionData, IMergeRepositoryWriteAccess repositoryAccess)
	{
		ThrowIf.Argument.IsNull(resolutionData, nameof(resolutionData));
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		_conflictPacks.Peek().ResolveConflict(conflictId, resolutionData, repositoryAccess);
	}

	public void UndoResolutionsInCurrentConflictsPack(int count, IMergeRepositoryWriteAccess repositoryAccess)
	{
		ThrowIf.Argument.IsNull(repositoryAccess, nameof(repositoryAccess));

		_conflictPacks.Peek().UndoResolutions(count, repositoryAccess);
	}

	public void Rollback(IDataProviderWriteAccess dataWriteAccess)
	{
		ThrowIf.Argument.IsNull(dataWriteAccess, nameof(dataWriteAccess));

		_conflictPacks.Rollback(dataWriteAccess);
	}

	public bool TryRollbackTo(ConstantSet<MergeConflictId> conflictsPack, IDataProviderWriteAccess dataWriteAccess)
	{
		ThrowIf.Argument.IsStructNotInitialized(conflictsPack.IsValid, nameof(conflictsPack));
		ThrowIf.Argument.IsNull(dataWriteAccess, nameof(dataWriteAccess));

		return _conflictPacks.TryRollbackToEqualPack(conflictsPack, dataWriteAccess);
	}

	private bool TryDetectConflicts(IMergeRepositoryReadAccess readAccess, int newResolvingTransactionsCount, out MergeConflictsOfSameCategory newConflicts)
	{
		// Zero transactions leave nothing to inspect, so no detector runs and no pack is pushed.
		if (newResolvingTransactionsCount is 0)
		{
			newConflicts = default;
			return false;
		}

		var conflictsPackBuilder = MergeConflictsPackHandler.CreateBuilder();
		// The transactions are fetched once and shared by every detector.
		var lastTransactions = readAccess.DataAccess.GetLastTransactions(newResolvingTransactionsCount);
		foreach (var detector in _detectors)
		{
			// The conflicts from all detectors are gathered into a single pack.
			detector.Detect(_sessionConfiguration, readAccess, lastTransactions).ForEach(conflictsPackBuilder.Add);
		}

		// If no pack can be built, or the built pack reports no unresolved conflicts, nothing is
		// pushed and the stack is left unchanged.
		if (conflictsPackBuilder.TryBuild(_resolver, _implicitResolutionChecker, out var conflictsPack) == false
			|| conflictsPack.TryGetUnresolvedConflicts(readAccess, out var unresolvedConflicts) == false)
		{
			newConflicts = default;
			return false;
		}

		// A pack is pushed only when it has unresolved conflicts, so the top of the stack is
		// always the pack currently being worked on.
		_conflictPacks.Push(conflictsPack);
		newConflicts = new MergeConflictsOfSameCategory(unresolvedConflicts, MergeConflictsCategory.InvariantViolatedDueToPreviousResolutions);
		return true;

	}
}

/// <summary>
/// `PreviousTransactionsCount` becomes `_previousStateTransactionsCount` through tuple
/// deconstruction in the constructor.
/// </summary>
internal readonly record struct MergeSessionResolvingTransactionsConflictsStateParameters(MergeSessionConfiguration SessionConfiguration, int PreviousTransactionsCount);
