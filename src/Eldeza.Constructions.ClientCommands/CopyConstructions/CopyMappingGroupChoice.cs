using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Constructions.ClientCommands.ObjectGroups;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions;

/// <summary>
/// Выбор конструкции из модели для группы копируемых изделий (<see cref="ConstructionCloneMappingGroup"/>).
/// </summary>
/// <remarks>
/// Если правило текущей конструкции (<see cref="CurrentConstructionMappingRule"/>) требует выбора среди вложенных
/// конструкций, список кандидатов ограничивается конструкциями, вложенными в текущую.
/// Кандидаты упорядочиваются по пути.
/// </remarks>
internal sealed partial class CopyMappingGroupChoice : ObjectGroups.ObjectGroupChoice
{
    private readonly CurrentConstructionVerdict<ConstructionCandidate> _currentConstructionVerdict;

    /// <summary>
    /// Копируемые изделия группы.
    /// </summary>
    public override IReadOnlyList<CloneSourceObject> Instances { get; }

    /// <summary>
    /// Группа сопоставления копируемых изделий.
    /// </summary>
    public ConstructionCloneMappingGroup Group { get; }

    /// <summary>
    /// Смещение, переводящее размещение источника группы (<see cref="ConstructionCloneMappingGroup.SourcePlacement"/>)
    /// в размещение конструкции <paramref name="candidate"/>.
    /// </summary>
    internal TransformationMatrix ShiftTo(ConstructionCandidate candidate)
    {
        Guard.ThrowIf.Argument.IsNull(candidate, nameof(candidate));

        // The shift S satisfies S * SourcePlacement = candidate.Placement, so applying it to the
        // source placement lands exactly on the candidate.
        return candidate.Placement * Group.SourcePlacement.Inverse();
    }

    #region Private Members

    private protected override bool IsAlignedAt(TransformationMatrix shift, ConstructionCandidate candidate)
    {
        Guard.ThrowIf.Argument.IsNull(shift, nameof(shift));
        Guard.ThrowIf.Argument.IsNull(candidate, nameof(candidate));

        // Alignment is checked against the shifted source placement, so one shift can be tested
        // against every candidate of the group.
        return ConstructionPlacements.AlignsWith(shift * Group.SourcePlacement, candidate.Placement);
    }

    private static ConstructionCandidate[] SelectCandidates(
        ConstructionCloneMappingGroup group,
        ProductInstanceId currentConstructionId,
        out CurrentConstructionVerdict<ConstructionCandidate> currentConstructionVerdict)
    {
        IReadOnlyList<ConstructionCandidate> candidates = group.Candidates.AsReadOnly();
        currentConstructionVerdict = CurrentConstructionMappingRule.Judge(candidates, currentConstructionId);
        // When the rule does not require a choice among inner constructions, every candidate stays
        // in the list, only sorted by path.
        if (!currentConstructionVerdict.IsChoiceAmongInnerCandidates)
            return ConstructionCandidateOrder.CopySortedByPath(candidates);

        // The list is given the full candidate count as capacity, which is an upper bound for the
        // number of inner candidates.
        var innerCandidates = new List<ConstructionCandidate>(candidates.Count);
        foreach (var candidate in candidates)
            if (candidate.ConstructionId.AsUntyped().IsInnerOf(currentConstructionId.AsUntyped()))
                innerCandidates.Add(candidate);

        // Inner candidates are sorted after filtering, so the shown order is by path whichever
        // branch is taken.
        return ConstructionCandidateOrder.CopySortedByPath(innerCandidates);
    }

    private ObjectGroupResolution ResolveNotFound(CopyShiftOrigin shiftOrigin)
    {
        var reason = SelectNotFoundReason(shiftOrigin);
        // The count of aligned candidates is kept with the result, so an ambiguous outcome can
        // report how many constructions matched.
        return ObjectGroupResolution.NotFound(reason, AlignedCandidatesCount);
    }

    #endregion

}
