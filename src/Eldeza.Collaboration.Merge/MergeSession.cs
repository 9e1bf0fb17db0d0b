/*
 * Tracks a merge session's progress as a stack of state objects created within the session's
 * lifetime. It starts with the merged-transactions conflicts state. Once that state has nothing
 * unresolved, a resolving-transactions state built from its total resolving count is pushed; when
 * that one also has nothing left, the merge can finish. Resolve and undo calls go to the top
 * state, while full and partial rollbacks walk down the stack.
 */
using System;
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Collaboration.Merge.SessionStates;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Stack = System.Collections.Generic.Stack<Eldeza.Collaboration.Merge.SessionStates.IMergeSessionState>;

namespace Eldeza.Collaboration.Merge;

[InstancePerRequest(typeof(IMergeSessionLifetimeTag))]
internal sealed class MergeSession : IMergeSession
{
    private readonly ILifetime _statesLifetime;

    private readonly IFactory<MergeSessionResolvingTransactionsConflictsStateParameters, IMergeSessionResolvingTransactionsConflictsState>
        _resolvingTransactionsConflictsStateFactory;

    /// <summary>
    /// The bottom entry is the initial state, and no path pops it: Rollback stops at one entry and
    /// RollbackTo throws before popping the last.
    /// </summary>
    private readonly Stack _states = new();

    public MergeSession(
        MergeSessionParameters parameters,
        ILifetime lifetime,
        IFactory<MergeSessionMergedTransactionsConflictsStateParameters, IMergeSessionMergedTransactionsConflictsState> mergedTransactionsConflictsStateFactory,
        IFactory<MergeSessionResolvingTransactionsConflictsStateParameters, IMergeSessionResolvingTransactionsConflictsState>
            resolvingTransactionsConflictsStateFactory)
    {
        Guard.ThrowIf.Argument.IsNull(resolvingTransactionsConflictsStateFactory);
        Guard.ThrowIf.Argument.IsNull(mergedTransactionsConflictsStateFactory);
        Guard.ThrowIf.Argument.IsNull(lifetime);

        _statesLifetime = lifetime;

        var initialState = mergedTransactionsConflictsStateFactory
            .Create(_statesLifetime, new MergeSessionMergedTransactionsConflictsStateParameters(parameters.SessionConfiguration));
        _states.Push(initialState);

        _resolvingTransactionsConflictsStateFactory = resolvingTransactionsConflictsStateFactory;
        SessionConfiguration = parameters.SessionConfiguration;
    }

    public MergeSessionId Id => SessionConfiguration.Id;

    public MergeSessionConfiguration SessionConfiguration { get; }

    public bool TryGetUnresolvedConflicts(IMergeRepositoryReadAccess readAccess, out MergeConflictsOfSameCategory conflicts)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // The loop lets a newly pushed state be asked at once. Example: the merged state has
        // nothing left, so a resolving state is pushed and queried in the same call; if it has
        // conflicts they are returned, otherwise the loop breaks and false means nothing remains.
        while (true)
        {
            var currentState = _states.Peek();

            if (currentState.TryGetUnresolvedConflicts(readAccess, out conflicts))
            {
                return true;
            }

            if (currentState is IMergeSessionMergedTransactionsConflictsState mergedTransactionsConflictResolutionState)
            {
                var resolvingTransactionsConflictsState = _resolvingTransactionsConflictsStateFactory.Create(
                    _statesLifetime,
                    new MergeSessionResolvingTransactionsConflictsStateParameters(
                        SessionConfiguration,
                        mergedTransactionsConflictResolutionState.GetTotalResolvingTransactionsCount()));

                _states.Push(resolvingTransactionsConflictsState);
            }
            else if (currentState is IMergeSessionResolvingTransactionsConflictsState)
            {
                break;
            }
            else
            {
                throw new ArgumentOutOfRangeException(nameof(currentState));
            }
        }

        conflicts = default;
        return false;
    }

    public void ResolveConflict(MergeConflictId conflictId, IMergeConflictResolutionData resolutionData, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Argument.IsNull(resolutionData);
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);

        _states.Peek().ResolveConflict(conflictId, resolutionData, repositoryAccess);
    }

    public void UndoResolutionsInCurrentConflictsPack(int count, IMergeRepositoryWriteAccess repositoryAccess)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryAccess);

        _states.Peek().UndoResolutionsInCurrentConflictsPack(count, repositoryAccess);
    }

    public bool TryFinishMerge(IMergeRepositoryReadAccess readAccess)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // Asking for conflicts can push the resolving state, so this call may advance the session;
        // true comes back only when the resolving state on top has nothing left.
        var isLastState = TryGetUnresolvedConflicts(readAccess, out var conflicts) is false;

        // A state that reports conflicts must report at least one.
        Guard.ThrowIf.Invariant.Failed(isLastState || conflicts.Conflicts.Count > 0, "State returned empty conflicts list");

        return isLastState;
    }

    public void Rollback(IDataProviderWriteAccess dataWriteAccess)
    {
        Guard.ThrowIf.Argument.IsNull(dataWriteAccess);

        // Rolls back from the top down. Example: with merged below resolving, the resolving state
        // rolls back and is popped, then the merged state rolls back and stays, leaving one state.
        while (true)
        {
            _states.Peek().Rollback(dataWriteAccess);

            if (_states.Count == 1)
            {
                return;
            }

            _states.Pop();
        }
    }

    public void RollbackTo(ConstantSet<MergeConflictId> conflictsPack, IDataProviderWriteAccess dataWriteAccess)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(conflictsPack.IsValid, nameof(conflictsPack));
        Guard.ThrowIf.Argument.IsNull(dataWriteAccess);

        // States that do not know the pack are popped without their Rollback being called, and the
        // search goes on below; if even the bottom state rejects it, the precondition throws.
        while (true)
        {
            if (_states.Peek().TryRollbackTo(conflictsPack, dataWriteAccess))
            {
                return;
            }

            Guard.ThrowIf.Precondition.Failed(_states.Count > 1, "Unknown conflicts pack");

            _states.Pop();
        }
    }
}
