using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.ClientCommands.ObjectGroups;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions;

/// <summary>
/// Размещение копии — смещение, переводящее размещение источника групп сопоставления
/// (<see cref="ConstructionCloneMappingGroup.SourcePlacement"/>) в модель.
/// </summary>
/// <remarks>
/// Смещение вычисляется автоматически по конструкциям, предлагаемым группами сопоставления, если при нём все группы
/// находят конструкцию; иначе берётся заданное смещение. Выбор пользователем конструкции для группы
/// (<see cref="DefineBy"/>) задаёт смещение по этой конструкции (<see cref="CopyMappingGroupChoice.ShiftTo"/>).
/// </remarks>
internal sealed class CopyPlacement
{
    private readonly TransformationMatrix _drawnShift;

    /// <summary>
    /// This is set only by DefineBy and cleared by ResetToDrawn; while it is set, ShiftOrigin is
    /// DefinedByUser.
    /// </summary>
    private (CopyMappingGroupChoice Choice, ConstructionCandidate Construction)? _placementChoice;
    /// <summary>
    /// The auto-shift construction and the user's choice are never both set: DefineBy and
    /// ResetToDrawn clear this field.
    /// </summary>
    private ConstructionCandidate? _autoShiftConstruction;

    /// <summary>
    /// Создаёт размещение копии с автоматически вычисленным смещением (<see cref="ShiftOrigin"/> —
    /// <see cref="CopyShiftOrigin.AutoShiftToSingleCandidate"/> или <see cref="CopyShiftOrigin.AutoShiftToCurrentConstruction"/>)
    /// либо, если такое не найдено, с заданным смещением (<see cref="CopyShiftOrigin.Drawn"/>).
    /// </summary>
    /// <param name="mappingChoices">Выборы конструкций для групп сопоставления.</param>
    /// <param name="drawnShift">Заданное смещение.</param>
    internal CopyPlacement(IReadOnlyList<CopyMappingGroupChoice> mappingChoices, TransformationMatrix drawnShift)
    {
        Guard.ThrowIf.Argument.IsNull(mappingChoices, nameof(mappingChoices));
        Guard.ThrowIf.Argument.IsNull(drawnShift, nameof(drawnShift));

        _drawnShift = drawnShift;
        // An automatic shift is used only when every group finds a construction at it; otherwise
        // the drawn shift is kept.
        if (TryFindAutoShift(mappingChoices, out var autoShiftConstruction, out var isByCurrentConstruction, out var autoShift))
        {
            _autoShiftConstruction = autoShiftConstruction;
            ShiftOrigin = isByCurrentConstruction ? CopyShiftOrigin.AutoShiftToCurrentConstruction : CopyShiftOrigin.AutoShiftToSingleCandidate;
            Shift = autoShift;
        }
        else
        {
            ShiftOrigin = CopyShiftOrigin.Drawn;
            Shift = drawnShift;
        }
    }

    /// <summary>
    /// Смещение, переводящее размещение источника в модель.
    /// </summary>
    public TransformationMatrix Shift { get; private set; }

    /// <summary>
    /// Основание смещения копии.
    /// </summary>
    internal CopyShiftOrigin ShiftOrigin { get; private set; }

    /// <summary>
    /// Смещение копии не совпадает с заданным.
    /// </summary>
    internal bool IsShiftedFromDrawn => !ConstructionPlacements.AlignsWith(Shift, _drawnShift);

    /// <summary>
    /// Возвращает группу и конструкцию, выбором которой задано смещение (<see cref="DefineBy"/>), если такой выбор сделан.
    /// </summary>
    internal bool TryGetPlacementChoice(
        [MaybeNullWhen(false)] out CopyMappingGroupChoice choice,
        [MaybeNullWhen(false)] out ConstructionCandidate construction)
    {
        if (_placementChoice is (var placementChoice, var placementConstruction))
        {
            choice = placementChoice;
            construction = placementConstruction;
            return true;
        }

        // The null-forgiving operator only silences the nullability warning; callers must read the
        // out values only when the method returns true.
        choice = null!;
        construction = null;
        return false;
    }

    /// <summary>
    /// Конструкция, по которой смещение копии вычислено автоматически, если таковая есть.
    /// </summary>
    internal bool TryGetAutoShiftConstruction([MaybeNullWhen(false)] out ConstructionCandidate construction)
    {
        construction = _autoShiftConstruction;
        return construction is not null;
    }

    /// <summary>
    /// Смещение задано выбором конструкции для указанной группы.
    /// </summary>
    internal bool IsDefinedBy(CopyMappingGroupChoice choice)
    {
        Guard.ThrowIf.Argument.IsNull(choice, nameof(choice));

        return _placementChoice?.Choice == choice;
    }

    /// <summary>
    /// Задаёт смещение копии выбором конструкции для группы (<see cref="ShiftOrigin"/> —
    /// <see cref="CopyShiftOrigin.DefinedByUser"/>).
    /// </summary>
    internal void DefineBy(CopyMappingGroupChoice choice, ConstructionCandidate candidate)
    {
        Guard.ThrowIf.Argument.IsNull(choice, nameof(choice));
        Guard.ThrowIf.Argument.IsNull(candidate, nameof(candidate));

        _placementChoice = (choice, candidate);
        // A user choice replaces the automatic shift, so the construction that was found
        // automatically no longer counts as the reason for it.
        _autoShiftConstruction = null;
        ShiftOrigin = CopyShiftOrigin.DefinedByUser;
        Shift = choice.ShiftTo(candidate);
    }

    /// <summary>
    /// Сбрасывает размещение копии к заданному смещению.
    /// </summary>
    internal void ResetToDrawn()
    {
        _placementChoice = null;
        _autoShiftConstruction = null;
        ShiftOrigin = CopyShiftOrigin.Drawn;
        Shift = _drawnShift;
    }

    #region Private Members

    private static bool TryFindAutoShift(
        IReadOnlyList<CopyMappingGroupChoice> mappingChoices,
        [MaybeNullWhen(false)] out ConstructionCandidate autoShiftConstruction,
        out bool isByCurrentConstruction,
        [MaybeNullWhen(false)] out TransformationMatrix autoShift)
    {
        autoShiftConstruction = null;
        autoShift = null;
        foreach (var mappingChoice in mappingChoices)
        {
            // The out flag is overwritten by every group, so the loop never keeps a stale value;
            // it is reset to false after the loop.
            if (!mappingChoice.TryGetAutoShiftConstruction(out var candidateConstruction, out isByCurrentConstruction))
                continue;

            // Смещение по текущей конструкции имеет приоритет; иначе берётся первое, при котором все группы находят конструкцию.
            if (isByCurrentConstruction || autoShiftConstruction is null)
            {
                var shift = mappingChoice.ShiftTo(candidateConstruction);
                // A candidate shift is accepted only if every group, including those without
                // candidates of their own, finds a construction at it.
                if (DoAllMappingChoicesFindConstructionAt(mappingChoices, shift))
                {
                    autoShiftConstruction = candidateConstruction;
                    autoShift = shift;
                    // A shift by the current construction ends the search at once; an automatic
                    // one found earlier can still be replaced by it later in the loop.
                    if (isByCurrentConstruction)
                        return true;
                }
            }
        }

        // The flag is set to false when the loop finishes, because an early return is the only way
        // to report a shift by the current construction.
        isByCurrentConstruction = false;
        return !(autoShiftConstruction is null);
    }

    private static bool DoAllMappingChoicesFindConstructionAt(IReadOnlyList<CopyMappingGroupChoice> mappingChoices, TransformationMatrix shift)
    {
        // An empty list of choices counts as all groups finding a construction, but then no shift
        // is ever tried.
        foreach (var mappingChoice in mappingChoices)
            if (!mappingChoice.FindsConstructionAt(shift))
                return false;

        return true;
    }

    #endregion

}
