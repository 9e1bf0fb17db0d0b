using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.ClientCommands.ObjectGroups;
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions;

/// <summary>
/// The creation of a mapping group's choice and how it resolves a construction without the user.
/// </summary>
internal sealed partial class CopyMappingGroupChoice
{
    /// <summary>
    /// Creates the choice of a mapping group, aligned and resolved at the drawn shift.
    /// </summary>
    internal CopyMappingGroupChoice(IObjectGroupChoicesOwner owner, ConstructionCloneMappingGroup group, TransformationMatrix drawnShift, ProductInstanceId currentConstructionId)
        : base(owner, SelectCandidates(Guard.ThrowIf.Argument.IsNull(group, nameof(group)), currentConstructionId, out var verdict), currentConstructionId)
    {
        Guard.ThrowIf.Argument.IsNull(drawnShift, nameof(drawnShift));

        _currentConstructionVerdict = verdict;
        Group = group;
        Instances = group.Instances.AsReadOnly();
        Realign(drawnShift);
        UpdateResolution(CopyShiftOrigin.Drawn, keepPreviousResolution: false);
    }

    /// <summary>
    /// Gets the construction this group offers to shift the whole copy onto: the one the current construction
    /// gives, else the group's single candidate when it can be taken automatically.
    /// </summary>
    internal bool TryGetAutoShiftConstruction([MaybeNullWhen(false)] out ConstructionCandidate construction, out bool isByCurrentConstruction)
    {
        isByCurrentConstruction = _currentConstructionVerdict.TryGetConstruction(out construction);
        if (isByCurrentConstruction)
            return true;

        construction = !_currentConstructionVerdict.IsChoiceOnly && Candidates.Count == 1 && CanBeChosenAutomatically(Candidates[0])
            ? Candidates[0]
            : null;
        return construction is not null;
    }

    /// <summary>
    /// Determines whether the group gets a construction without the user when the copy is shifted by <paramref name="shift"/>.
    /// </summary>
    internal bool FindsConstructionAt(TransformationMatrix shift)
    {
        Guard.ThrowIf.Argument.IsNull(shift, nameof(shift));

        if (_currentConstructionVerdict.TryGetConstructionHoldingSameProduct(out _))
            return false;

        if (_currentConstructionVerdict.TryGetConstruction(out var currentConstruction))
            return IsAlignedAt(shift, currentConstruction);

        return TryFindAlignedCandidateAt(shift, out var alignedCandidate) && CanBeChosenAutomatically(alignedCandidate);
    }

    private protected override ObjectGroupResolution ResolveAutomatically(ConstructionCandidate? alignedCandidate, CopyShiftOrigin shiftOrigin)
    {
        // The current construction decides first: it takes the objects when it aligns at the shift.
        if (_currentConstructionVerdict.TryGetConstructionHoldingSameProduct(out var holdingConstruction))
            return ObjectGroupResolution.CurrentConstructionHoldsSameProduct(holdingConstruction);

        if (_currentConstructionVerdict.TryGetConstruction(out var currentConstruction))
        {
            return IsAligned(currentConstruction)
                ? ObjectGroupResolution.OnConstruction(currentConstruction, isChosenByUser: false)
                : ObjectGroupResolution.NotFound(NoConstructionReason.CurrentConstructionNeedsShift, alignedCandidatesCount: 0);
        }

        return alignedCandidate is not null ? ResolveAligned(alignedCandidate) : ResolveNotFound(shiftOrigin);
    }

    /// <summary>
    /// Why no candidate is taken; <c>null</c> when several align, which the aligned count tells.
    /// </summary>
    private NoConstructionReason? SelectNotFoundReason(CopyShiftOrigin shiftOrigin)
    {
        if (Candidates.Count == 0)
            return NoConstructionReason.NoCandidates;

        if (AlignedCandidatesCount > 1)
            return null;

        return shiftOrigin == CopyShiftOrigin.Drawn
            ? NoConstructionReason.PlacementNotSpecified
            : NoConstructionReason.NoAlignedConstructionAfterShift;
    }
}
