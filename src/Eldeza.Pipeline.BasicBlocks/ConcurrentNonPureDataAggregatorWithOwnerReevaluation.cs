/*
 * Runs the second dependency on every member the first dependency lists for an input, but after
 * the first build tries to revisit only changed members. InvalidateInput maps each changed member
 * to its owner input through the owner selector, invalidates that owner, and records which members
 * to revisit or whether to revisit all. BuildData consumes those records, picks members to visit,
 * visits large batches in parallel, and re-marks failed members so a later build retries them.
 * Per-owner member sets are plain hash sets locked while being added to.
 */
using Eldeza.Functional;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using Prisarix.Collections;

namespace Eldeza.Pipeline.BasicBlocks;

public sealed class ConcurrentNonPureDataAggregatorWithOwnerReevaluation<TInput, TIntermediate, TOutput>
    : IConcurrentCalculationBlock<TInput, None>, ISideEffectBlock
    where TInput : notnull
    where TIntermediate : notnull
{
    /// <summary>
    /// Batches of at least this many members are visited with Parallel.ForEach; smaller ones run
    /// sequentially.
    /// </summary>
    private const int MinMembersToVisitConcurrently = 64;
    /// <summary>
    /// An owner whose previous member list was smaller than this is revisited in full, and its
    /// changed members are not tracked.
    /// </summary>
    private const int MinMembersToVisitSelectively = 8;

    private readonly IDependency<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>> _firstDependency;
    private readonly IDependency<IConcurrentCalculationBlock<TIntermediate, TOutput>> _secondDependency;
    /// <summary>
    /// Gives a member's owner input, or no value; members without a built owner cause no
    /// invalidation.
    /// </summary>
    private readonly Func<TIntermediate, Optional<TInput>> _ownerSelector;

    /// <summary>
    /// Inputs that have gone through BuildData at least once; only these are invalidated for member
    /// changes.
    /// </summary>
    private readonly ConcurrentHashSet<TInput> _builtInputs = new();
    /// <summary>
    /// The full member list seen at each input's last build, the baseline for selective revisits
    /// and for the half-changed check.
    /// </summary>
    private readonly ConcurrentDictionary<TInput, IReadOnlyCollection<TIntermediate>> _visitedMembers = new();
    /// <summary>
    /// Per owner, members marked for revisit because they changed or because their last visit
    /// failed.
    /// </summary>
    private readonly ConcurrentDictionary<TInput, HashSet<TIntermediate>> _membersToVisit = new();
    /// <summary>
    /// Owners whose next build must visit every member because at least half of them changed.
    /// </summary>
    private readonly ConcurrentHashSet<TInput> _inputsToVisitAllMembers = new();

    public ConcurrentNonPureDataAggregatorWithOwnerReevaluation(
        IDependency<IConcurrentCalculationBlock<TInput, IReadOnlyCollection<TIntermediate>>> firstDependency,
        IDependency<IConcurrentCalculationBlock<TIntermediate, TOutput>> secondDependency,
        Func<TIntermediate, Optional<TInput>> ownerSelector)
    {
        Guard.ThrowIf.Argument.IsNull(ownerSelector);
        Guard.ThrowIf.Argument.IsNull(secondDependency);
        Guard.ThrowIf.Argument.IsNull(firstDependency);
        _firstDependency = firstDependency;
        _secondDependency = secondDependency;
        _ownerSelector = ownerSelector;
    }

    public void InvalidateInput(
        IChangedInputsProvider changedInputsProvider,
        IDependenciesEvaluator evaluator,
        IOutputInvalidator<TInput> invalidator)
    {
        Guard.ThrowIf.Argument.IsNull(invalidator);
        Guard.ThrowIf.Argument.IsNull(changedInputsProvider);

        invalidator.InvalidateOutputs(changedInputsProvider.GetChangedInputs(_firstDependency));

        var changedMembers = changedInputsProvider.GetChangedInputs(_secondDependency);
        if (changedMembers.Count == 0) return;
        // Counts changed members per owner for owners previously built with a list large enough
        // for selective revisit; null when there is no such owner.
        var markOwnersToReevaluateSelectively = InvalidateOwnersOfChangedMembers(changedMembers, invalidator);
        if (markOwnersToReevaluateSelectively is null) return;

        // Example: an owner last built with 10 members and 5 changed gives 5 * 2 >= 10, so all are
        // revisited; with 4 changed, 8 < 10, and only those 4 are marked.
        foreach (var (owner, changedMembersCount) in markOwnersToReevaluateSelectively)
        {
            if (IsMostOfMembersChanged(owner, changedMembersCount))
            {
                _inputsToVisitAllMembers.TryAdd(owner);
            }
        }

        foreach (var changedMember in changedMembers)
        {
            var owner = _ownerSelector(changedMember);
            if (!owner.HasValue ||
                !markOwnersToReevaluateSelectively.TryGetValue(owner.Value, out var changedOwnerMembersCount) ||
                _inputsToVisitAllMembers.Contains(owner.Value))
            {
                continue;
            }

            // The set is sized by the owner's changed-member count and locked because several
            // invalidations or builds may add to the same set at once.
            var ownerMembersToVisit = _membersToVisit.GetOrAdd(
                owner.Value,
                static (_, capacity) => new HashSet<TIntermediate>(capacity),
                changedOwnerMembersCount);
            lock (ownerMembersToVisit)
            {
                ownerMembersToVisit.Add(changedMember);
            }
        }
    }

    public None BuildData(TInput input, Optional<None> currentResult, IDependenciesEvaluator evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        Guard.ThrowIf.Argument.IsNull(evaluator);

        // Pending marks are taken and cleared before visiting, so marks added by an invalidation
        // during this build land in a new set for the next one.
        _builtInputs.TryAdd(input);
        var visitAllMembers = _inputsToVisitAllMembers.TryRemove(input);
        _membersToVisit.TryRemove(input, out var membersToVisit);
        _visitedMembers.TryRemove(input, out var previousVisitedMembers);

        var members = evaluator.GetData(_firstDependency, input);
        // No previous build or a full-revisit mark visits everything; a previous list of 8 or more
        // visits the selected subset; a smaller previous list visits everything.
        var visitedMembersChanges = previousVisitedMembers is null || visitAllMembers
            ? members
            : IsVisitedSelectively(previousVisitedMembers)
                ? SelectMembersToVisit(previousVisitedMembers, members, membersToVisit)
                : members;

        var failedMembers = VisitMembers(visitedMembersChanges, evaluator);
        // The full current list is stored, not just the visited subset, so the next selective
        // build compares against all members.
        _visitedMembers[input] = members;

        // Failed members are marked for this same input so a later selective build retries them.
        if (failedMembers is not null)
        {
            var ownerMembersToVisit = _membersToVisit.GetOrAdd(
                input,
                static (_, capacity) => new HashSet<TIntermediate>(capacity),
                failedMembers.Count)!;
            lock (ownerMembersToVisit)
            {
                ownerMembersToVisit.UnionWith(failedMembers);
            }
        }

        return None.Value;
    }

    public void AskForPrefetch(TInput input, IPrefetcher evaluator)
    {
        Guard.ThrowIf.Argument.IsNull(input);
        Guard.ThrowIf.Argument.IsNull(evaluator);
        evaluator.AskForPrefetch(_firstDependency, input);
    }

    private Dictionary<TInput, int>? InvalidateOwnersOfChangedMembers(
        IReadOnlyCollection<TIntermediate> changedMembers,
        IOutputInvalidator<TInput> invalidator)
    {
        Dictionary<TInput, int>? markOwnersToReevaluateSelectively = null;

        foreach (var changedMember in changedMembers)
        {
            var owner = _ownerSelector(changedMember);
            if (!owner.HasValue || !_builtInputs.Contains(owner.Value)) continue;

            invalidator.InvalidateOutput(owner.Value);
            // The owner is invalidated either way; it is counted only if its previous member list
            // was large enough for selective revisit.
            if (!_visitedMembers.TryGetValue(owner.Value, out var ownerVisitedMembersBeforeInvalidation) ||
                !IsVisitedSelectively(ownerVisitedMembersBeforeInvalidation))
            {
                continue;
            }

            (markOwnersToReevaluateSelectively ??= new Dictionary<TInput, int>())[owner.Value] =
                markOwnersToReevaluateSelectively.GetValueOrDefault(owner.Value) + 1;
        }

        return markOwnersToReevaluateSelectively;
    }

    private bool IsMostOfMembersChanged(TInput owner, int changedMembersCount) =>
        _visitedMembers.TryGetValue(owner, out var ownerVisitedMembersBeforeInvalidation) &&
        changedMembersCount * 2 >= ownerVisitedMembersBeforeInvalidation.Count;

    private static bool IsVisitedSelectively(IReadOnlyCollection<TIntermediate> previousMembers) =>
        previousMembers.Count >= MinMembersToVisitSelectively;

    private static List<TIntermediate> SelectMembersToVisit(
        IReadOnlyCollection<TIntermediate> previousMembers,
        IReadOnlyCollection<TIntermediate> currentMembers,
        HashSet<TIntermediate>? markedMembers)
    {
        var membersToVisit = new List<TIntermediate>();

        // When the collections expose their change history, added members plus marked members that
        // existed before and still exist are visited; removed members are not.
        if (VersionedComposition.TryGetChangesSince(previousMembers, currentMembers, out var composition))
        {
            AddMembersToVisitByCompositionChanges(composition, previousMembers, markedMembers, membersToVisit);
            return membersToVisit;
        }

        // Different collections without history: visit members that are new or marked, found by
        // membership in the previous list.
        if (!ReferenceEquals(previousMembers, currentMembers))
        {
            foreach (var member in currentMembers)
            {
                if (markedMembers?.Contains(member) == true || !previousMembers.Contains(member))
                {
                    membersToVisit.Add(member);
                }
            }

            return membersToVisit;
        }

        // Same collection instance: nothing was added or removed, so only marked members still
        // present are visited; with no marks the result is empty.
        if (markedMembers is null) return membersToVisit;
        foreach (var member in markedMembers)
        {
            if (currentMembers.Contains(member))
            {
                membersToVisit.Add(member);
            }
        }

        return membersToVisit;
    }

    private static void AddMembersToVisitByCompositionChanges(
        IVersionedComposition<TIntermediate> composition,
        IReadOnlyCollection<TIntermediate> previousMembers,
        HashSet<TIntermediate>? markedMembers,
        List<TIntermediate> membersToVisit)
    {
        membersToVisit.AddRange(composition.Added);
        if (markedMembers is null) return;
        foreach (var member in markedMembers)
        {
            if (previousMembers.Contains(member) && composition.Contains(member))
            {
                membersToVisit.Add(member);
            }
        }
    }

    private List<TIntermediate>? VisitMembers(IReadOnlyCollection<TIntermediate> members, IDependenciesEvaluator evaluator)
    {
        if (members.Count >= MinMembersToVisitConcurrently)
        {
            return VisitMembersConcurrently(members, evaluator);
        }

        List<TIntermediate>? failedMembers = null;
        foreach (var member in members)
        {
            if (!TryVisitMember(member, evaluator))
            {
                (failedMembers ??= new List<TIntermediate>()).Add(member);
            }
        }

        return failedMembers;
    }

    private List<TIntermediate>? VisitMembersConcurrently(
        IReadOnlyCollection<TIntermediate> members,
        IDependenciesEvaluator evaluator)
    {
        var failedMembers = new ConcurrentQueue<TIntermediate>();

        try
        {
            Parallel.ForEach(members, member =>
            {
                if (!TryVisitMember(member, evaluator))
                {
                    failedMembers.Enqueue(member);
                }
            });
        }
        catch (AggregateException ex)
        {
            // Expected evaluation failures are caught inside TryVisitMember, so this is some other
            // exception; the first one is rethrown with its original stack trace instead of the
            // AggregateException wrapper.
            ExceptionDispatchInfo.Throw(ex.InnerExceptions[0]);
        }

        return failedMembers.IsEmpty ? null : new List<TIntermediate>(failedMembers);
    }

    /// <summary>
    /// Returns false only for DependencyEvaluationFailedException; any other exception propagates.
    /// </summary>
    private bool TryVisitMember(TIntermediate member, IDependenciesEvaluator evaluator)
    {
        try
        {
            evaluator.GetData(_secondDependency, member);
            return true;
        }
        catch (DependencyEvaluationFailedException)
        {
            return false;
        }
    }
}
