#nullable enable
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.ClientLogic;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientCommands.ObjectGroups;

/// <summary>
/// Choice for a group of objects that carried a construction binding.
/// </summary>
/// <remarks>
/// Null source construction path means that the source construction is gone completely.
/// </remarks>
internal sealed class BindingGroupChoice : ObjectGroupChoice
{
    /// <summary>
    /// Null when the source construction was removed.
    /// </summary>
    private readonly ConstructionBindingGroup? _sourceGroup;
    /// <summary>
    /// Instances of the group that are currently included.
    /// </summary>
    private readonly List<CloneSourceObject> _includedBoundObjects;
    /// <summary>
    /// The construction in which a copied object is being placed, or null if not.
    /// </summary>
    private readonly ConstructionCandidate? _currentConstruction;

    private BindingGroupChoice(
        IObjectGroupChoicesOwner owner, ConstructionBindingGroup? sourceGroup, ConstantList<CloneSourceObject> allInstances,
        IReadOnlyList<ConstructionCandidate> candidates, ProductInstanceId currentConstructionId, ConstructionCandidate? currentConstruction,
        bool areInstancesNestedInSources, TransformationMatrix shift)
        : base(owner, candidates, currentConstructionId)
    {
        _sourceGroup = sourceGroup;
        _currentConstruction = currentConstruction;
        AreInstancesNestedInSources = areInstancesNestedInSources;
        AllInstances = allInstances;
        _includedBoundObjects = new List<CloneSourceObject>(allInstances.AsReadOnly());
        Realign(shift);
        UpdateResolution(CopyShiftOrigin.Drawn, keepPreviousResolution: false);
    }

    /// <summary>
    /// All objects that are included in a group.
    /// </summary>
    public override IReadOnlyList<CloneSourceObject> Instances => _includedBoundObjects;
    /// <summary>
    /// Not filtered list of objects of the group.
    /// </summary>
    public ConstantList<CloneSourceObject> AllInstances { get; }
    /// <summary>
    /// If the source construction has been completely removed and no longer exists.
    /// </summary>
    public bool IsSourceConstructionRemoved => _sourceGroup is null;
    /// <summary>
    /// Whether a copied objects is nested in some source objects of other construction.
    /// </summary>
    public bool AreInstancesNestedInSources { get; }
    /// <summary>
    /// Whether the group may end up without a construction without the user deciding so.
    /// </summary>
    public bool AcceptsNoConstructionWithoutDecision => _sourceGroup is null || _sourceGroup.KeepsSourceBindingWhenNotFound;

    internal static List<BindingGroupChoice> CreateSortedByPath(IObjectGroupChoicesOwner owner, ConstantList<ConstructionBindingGroup> groups,
        ConstantList<CloneSourceObject> instancesBoundToRemovedConstructions, ConstantList<ConstructionCandidate> bindingCandidates,
        TransformationMatrix shift, ProductInstanceId currentConstructionId)
    {
        Guard.ThrowIf.Argument.IsNull(owner);
        Guard.ThrowIf.Argument.IsStructNotInitialized(groups.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(instancesBoundToRemovedConstructions.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(bindingCandidates.IsValid);
        Guard.ThrowIf.Argument.IsNull(shift);

        // Capacity leaves room beyond the group count, because one group can yield two choices
        // when its objects split into top-level and nested ones.
        var choices = new List<BindingGroupChoice>(groups.Count + 2);
        // With no bound groups and no objects of removed constructions there is nothing to decide,
        // so an empty list is returned before any candidate sorting.
        if (groups.Count == 0 && instancesBoundToRemovedConstructions.Count == 0)
        {
            return choices;
        }

        // Candidates are sorted once by path and shared; each group then reorders its own copy, so
        // the shared order is never changed.
        ConstructionCandidate[] orderedCandidates = ConstructionCandidateOrder.CopySortedByPath(bindingCandidates.AsReadOnly());
        // Null when no current construction id is given or when no candidate has that id; either
        // way no group is split by nesting.
        ConstructionCandidate? currentConstruction = FindCurrentConstruction(orderedCandidates, currentConstructionId);

        // Rows follow source construction path order, so the list looks the same whatever order
        // the groups arrive in.
        foreach (ConstructionBindingGroup group in SortByPath(groups))
        {
            ConstructionCandidate[] candidates = PutProductCandidatesFirst(orderedCandidates, group.ConstructionProduct);
            AddChoices(choices, owner, group, group.Instances, candidates, currentConstructionId, currentConstruction, shift);
        }

        // Objects whose source construction is gone form one extra choice with a null source
        // group, always added after every bound group.
        if (instancesBoundToRemovedConstructions.Count > 0)
        {
            // Objects of removed constructions have no source product to prefer, so they get the
            // plain path order.
            AddChoices(choices, owner, sourceGroup: null, instancesBoundToRemovedConstructions, orderedCandidates,
                currentConstructionId, currentConstruction, shift);
        }

        return choices;
    }

    /// <summary>
    /// Returns the source construction path if the source construction still exists.
    /// </summary>
    public bool TryGetSourceConstructionPath([MaybeNullWhen(false)] out ConstructionPath sourceConstructionPath)
    {
        sourceConstructionPath = _sourceGroup?.SourceConstructionPath;
        return sourceConstructionPath is not null;
    }

    /// <summary>
    /// Include only objects for which predicate returned true to applying the selected construction.
    /// </summary>
    internal void SelectIncludedInstances(Predicate<CloneSourceObject> includes)
    {
        Guard.ThrowIf.Argument.IsNull(includes);

        _includedBoundObjects.Clear();
        foreach (CloneSourceObject instance in AllInstances)
        {
            if (includes(instance))
            {
                _includedBoundObjects.Add(instance);
            }
        }
    }

    private protected override bool IsAlignedAt(TransformationMatrix shift, ConstructionCandidate candidate)
    {
        Guard.ThrowIf.Argument.IsNull(shift);
        Guard.ThrowIf.Argument.IsNull(candidate);

        // Only a candidate of the same product as the source can align; the source placement moved
        // by the shift must match its placement. A removed source never aligns.
        return _sourceGroup is not null && candidate.ConstructionProduct == _sourceGroup.ConstructionProduct
            && ConstructionPlacements.AlignsWith(shift * _sourceGroup.SourcePlacement, candidate.Placement);
    }

    private protected override bool IsCandidateResolvedAutomatically(ConstructionCandidate candidate)
    {
        Guard.ThrowIf.Argument.IsNull(candidate);

        // The aligned candidate is looked up again on each call, so the answer follows the current
        // shift.
        ConstructionCandidate? alignedCandidate = TryGetAlignedCandidate(out ConstructionCandidate alignedCandidateValue)
            ? alignedCandidateValue : null;
        // A candidate counts as automatic only when it is the same instance the drawn-shift
        // resolution would pick, compared by reference and not by id.
        return ResolveAutomatically(alignedCandidate, CopyShiftOrigin.Drawn).TryGetConstruction(out ConstructionCandidate? chosenCandidate)
            && ReferenceEquals(chosenCandidate, candidate);
    }

    private protected override ObjectGroupResolution ResolveAutomatically(ConstructionCandidate? alignedCandidate, CopyShiftOrigin shiftOrigin)
    {
        // Placed within its own construction.
        if (alignedCandidate is not null && IsInsideCurrentConstruction(alignedCandidate))
        {
            // An aligned candidate inside the current construction wins over the current
            // construction itself.
            return ResolveAligned(alignedCandidate);
        }

        // Placed in another construction.
        if (_currentConstruction is not null)
        {
            // A current construction is only passed to choices of top-level objects, so nested
            // objects never reach this branch.
            return ObjectGroupResolution.OnConstruction(_currentConstruction, isChosenByUser: false);
        }

        // Not placed in any construction.
        if (alignedCandidate is not null)
        {
            return ResolveAligned(alignedCandidate);
        }

        // Reached only with no aligned candidate and no current construction.
        return ResolveNotFound();
    }

    private ObjectGroupResolution ResolveNotFound()
    {
        if (_sourceGroup is null)
        {
            return ObjectGroupResolution.NotFound(NoConstructionReason.SourceConstructionRemoved, AlignedCandidatesCount);
        }

        // A source that does not keep its binding loses it; the aligned count lets the row explain
        // an ambiguous match.
        if (!_sourceGroup.KeepsSourceBindingWhenNotFound)
        {
            return ObjectGroupResolution.NotFound(reason: null, AlignedCandidatesCount);
        }
        return ObjectGroupResolution.SourceBindingKept(AlignedCandidatesCount);
    }

    /// <summary>
    /// Copies the groups into an array sorted by source construction path.
    /// </summary>
    private static ConstructionBindingGroup[] SortByPath(ConstantList<ConstructionBindingGroup> groups)
    {
        var sorted = new ConstructionBindingGroup[groups.Count];
        for (int i = 0; i < sorted.Length; i++)
        {
            sorted[i] = groups[i];
        }

        // Groups with equal paths may come out in any order, because Array.Sort is not stable.
        Array.Sort(sorted, static (left, right) => ConstructionPath.Comparer.Compare(left.SourceConstructionPath, right.SourceConstructionPath));
        return sorted;
    }

    /// <summary>
    /// When a current construction exists, puts objects nested in source objects into a choice of their own.
    /// </summary>
    private static void AddChoices(List<BindingGroupChoice> choices, IObjectGroupChoicesOwner owner, ConstructionBindingGroup? sourceGroup,
        ConstantList<CloneSourceObject> instances, IReadOnlyList<ConstructionCandidate> candidates, ProductInstanceId currentConstructionId,
        ConstructionCandidate? currentConstruction, TransformationMatrix shift)
    {
        // Without a current construction the whole group stays one choice and nesting is ignored.
        if (currentConstruction is null)
        {
            choices.Add(new BindingGroupChoice(owner, sourceGroup, instances, candidates, currentConstructionId, null,
                areInstancesNestedInSources: false, shift));
            return;
        }

        // Objects nested in source objects get a choice with no current construction, so they are
        // never moved into it automatically.
        SplitByNestingInSources(instances, out ConstantList<CloneSourceObject> topInstances, out ConstantList<CloneSourceObject> nestedInstances);

        // Empty halves add no choice, so a group yields one or two rows and never an empty one.
        if (topInstances.Count > 0)
        {
            choices.Add(new BindingGroupChoice(owner, sourceGroup, topInstances, candidates, currentConstructionId, currentConstruction,
                areInstancesNestedInSources: false, shift));
        }

        if (nestedInstances.Count > 0)
        {
            choices.Add(new BindingGroupChoice(owner, sourceGroup, nestedInstances, candidates, currentConstructionId, null,
                areInstancesNestedInSources: true, shift));
        }
    }

    private static ConstructionCandidate? FindCurrentConstruction(IReadOnlyList<ConstructionCandidate> candidates, ProductInstanceId currentConstructionId)
    {
        // An empty id matches no candidate, so the search is skipped.
        if (!currentConstructionId.IsValid)
        {
            return null;
        }

        foreach (ConstructionCandidate candidate in candidates.ToReadOnly())
        {
            if (candidate.ConstructionId == currentConstructionId)
            {
                return candidate;
            }
        }

        return null;
    }

    private static void SplitByNestingInSources(ConstantList<CloneSourceObject> instances,
        out ConstantList<CloneSourceObject> topInstances, out ConstantList<CloneSourceObject> nestedInstances)
    {
        ConstantList<CloneSourceObject>.Builder topBuilder = ConstantList.CreateBuilder<CloneSourceObject>(0);
        ConstantList<CloneSourceObject>.Builder nestedBuilder = ConstantList.CreateBuilder<CloneSourceObject>(0);

        // Only whether a nested id exists is used; the id itself is thrown away.
        ProductInstanceId _ = default;
        foreach (CloneSourceObject instance in instances)
        {
            if (instance.TryGetSourceNestedInstanceId(out _))
            {
                nestedBuilder.Add(instance);
            }
            else
            {
                topBuilder.Add(instance);
            }
        }

        topInstances = topBuilder.MoveToConstant();
        nestedInstances = nestedBuilder.MoveToConstant();
    }

    /// <summary>
    /// Builds the row options from the path-ordered candidate list, placing the candidates of a construction
    /// instantiated from the source construction first.
    /// </summary>
    private static ConstructionCandidate[] PutProductCandidatesFirst(IReadOnlyList<ConstructionCandidate> candidatesByPath,
        ProductId constructionProduct)
    {
        // Matching candidates fill from the front and the others from the back, so one pass fills
        // the array with no extra list.
        var ordered = new ConstructionCandidate[candidatesByPath.Count];
        int primaryIndex = 0;
        int secondaryIndex = ordered.Length;

        foreach (ConstructionCandidate candidate in candidatesByPath.ToReadOnly())
        {
            if (candidate.ConstructionProduct == constructionProduct)
            {
                ordered[primaryIndex++] = candidate;
            }
            else
            {
                // For example with path order A, B, C where only B matches, the result is B, C, A
                // before the reverse and B, A, C after it.
                ordered[--secondaryIndex] = candidate;
            }
        }

        // The secondary group was filled in the direction opposite to the path order.
        Array.Reverse(ordered, primaryIndex, ordered.Length - primaryIndex);
        return ordered;
    }
}
