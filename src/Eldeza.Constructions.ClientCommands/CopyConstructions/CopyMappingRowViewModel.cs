/*
 * Presents one group of copied instances that is being mapped to a construction in the model,
 * built around a CopyMappingGroupChoice. The constructor passes the base class the choice, the
 * names, the source name and path, and the objects made from the group's instances, then calls
 * Refresh. Status, target, reason and note are recomputed from the choice's IsDeclined flag and
 * Resolution on every read, so nothing is cached here. Texts for a missing construction are built
 * by DescribeNotFoundReason, which turns an ambiguous-candidate count or a NoConstructionReason
 * into a resource string.
 */
using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.Constructions.ClientCommands.ObjectGroups;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions;

/// <summary>
/// Представление строки-сопоставителя конструкций при копировании изделий.
/// </summary>
public sealed class CopyMappingRowViewModel : GroupChoiceRowViewModel
{

    // -------------------------------------------------- Private Readonly Fields

    private readonly CopyMappingGroupChoice _choice;
    /// <summary>
    /// Used only by ShowsShiftHint, so the shift hint appears only when this row is one of several
    /// mapping rows and also has candidates.
    /// </summary>
    private readonly bool _isOneOfSeveralMappingRows;

    // -------------------------------------------------- Public Constructors

    internal CopyMappingRowViewModel(
        CopyMappingGroupChoice choice,
        CopyConstructionNames names,
        bool isOneOfSeveralMappingRows)
        : base(
            choice,
            names,
            names.GetSourceName(choice),
            CopyConstructionNames.GetSourceFullPath(choice),
            CreateObjects(choice.Instances))
    {
        Guard.ThrowIf.Argument.IsNull(choice, nameof(choice));
        Guard.ThrowIf.Argument.IsNull(names, nameof(names));

        _choice = choice;
        _isOneOfSeveralMappingRows = isOneOfSeveralMappingRows;

        // Called after both fields are assigned, so any override reached from it already sees
        // _choice.
        Refresh();
    }

    #region Public Members

    /// <inheritdoc/>
    public override bool HasConstructionTree => true;

    /// <inheritdoc/>
    public override string ProductName => CopyConstructionNames.GetProductName(_choice);

    /// <inheritdoc/>
    public override GroupRowStatus Status
    {
        get
        {
            // Declining takes precedence: a declined row reports ChosenByUser even when its
            // resolution holds a construction.
            if (_choice.IsDeclined)
                return GroupRowStatus.ChosenByUser;

            // If the row is not declined, a resolved construction gives OnConstruction and
            // anything else gives NotCopied.
            return _choice.Resolution.TryGetConstruction(out _)
                ? GroupRowStatus.OnConstruction
                : GroupRowStatus.NotCopied;
        }
    }

    /// <inheritdoc/>
    public override TextWithNames TargetName
        => TextWithNames.Plain(DescribeTarget(isFullPath: false));

    /// <inheritdoc/>
    public override string TargetFullPath => DescribeTarget(isFullPath: true);

    /// <inheritdoc/>
    public override TextWithNames ReasonText
    {
        get
        {
            // Only NotCopied rows get a reason, so rows with status ChosenByUser or OnConstruction
            // return empty text.
            if (Status != GroupRowStatus.NotCopied)
                return TextWithNames.Empty;

            return TextWithNames.Format(Strings.CopyReasonNotCopied, DescribeNotFoundReason(_choice.Resolution));
        }
    }

    /// <inheritdoc/>
    public override TextWithNames PlaceholderText
        => TextWithNames.Plain(HasCandidates
            ? Strings.CopyPlaceholderChooseConstruction
            : Strings.CopyPlaceholderMappingNoCandidates);

    /// <inheritdoc/>
    public override TextWithNames NoteText
    {
        get
        {
            // The capacity is 2 because at most two notes are added: the removed-construction note
            // and the aligned alternative.
            var lines = new List<TextWithNames>(2);

            if (_choice.Group.IsMappedToRemovedConstruction)
            {
                lines.Add(_choice.Group.TryGetRemovedConstructionName(out var removedConstructionName)
                    ? TextWithNames.Format(Strings.MappedToRemovedConstruction, TextWithNames.Name(removedConstructionName))
                    : TextWithNames.Plain(Strings.MappedToRemovedConstructionWithoutName));
            }

            // The aligned alternative is shown only for a declined row, and an empty alternative
            // is skipped rather than added as a blank line.
            if (_choice.IsDeclined)
            {
                var alternative = DescribeAlignedAlternative(_choice.Resolution);
                if (!alternative.IsEmpty) lines.Add(alternative);
            }

            return TextWithNames.Join(Environment.NewLine, lines);
        }
    }

    /// <inheritdoc/>
    public override bool ShowsShiftHint => _isOneOfSeveralMappingRows && HasCandidates;

    /// <inheritdoc/>
    public override string ObjectsHeader
    {
        get
        {
            var productName = CopyConstructionNames.GetDisplayedProductName(_choice);
            return String.Format(Strings.CopyInstancesOfProduct, _choice.Instances.Count, productName);
        }
    }

    #endregion

    #region Protected Members

    private protected override ObjectGroupChoice Choice => _choice;

    private protected override string DeclineOptionText => Strings.CopyOptionDoNotCopy;

    private protected override TextWithNames DescribePrevious(ObjectGroupResolution previousResolution)
    {
        Guard.ThrowIf.Argument.IsNull(previousResolution, nameof(previousResolution));

        // A previous resolution that had a construction is shown by that construction's
        // destination name; otherwise it is shown as "not copied" with its reason.
        if (previousResolution.TryGetConstruction(out var previousConstruction))
            return TextWithNames.Name(Names.GetDestinationName(previousConstruction));

        return TextWithNames.Format(Strings.CopyPreviousNotCopied, DescribeNotFoundReason(previousResolution));
    }

    private protected override string DescribeCandidate(string label, ConstructionCandidate candidate)
    {
        Guard.ThrowIf.Argument.IsNull(label, nameof(label));
        Guard.ThrowIf.Argument.IsNull(candidate, nameof(candidate));

        // The label is returned unchanged unless the candidate already holds a mapped instance of
        // the same product, in which case the displayed product name is added to it.
        if (!candidate.HasMappedInstanceOfSameProduct) return label;

        var productName = CopyConstructionNames.GetDisplayedProductName(_choice);
        return String.Format(Strings.CandidateHasMappedInstanceOfProduct, label, productName);
    }

    #endregion

    #region Private Members

    private string DescribeTarget(bool isFullPath)
    {
        // A declined row gives CopyOptionDoNotCopy even if its resolution has a construction. A
        // row that is not declined and has a construction gives the path text or the destination
        // name, and any other row gives CopyTargetNotCopied.
        if (!_choice.IsDeclined && _choice.Resolution.TryGetConstruction(out var construction))
            return isFullPath ? construction.Path.Text : Names.GetDestinationName(construction);

        return _choice.IsDeclined ? Strings.CopyOptionDoNotCopy : Strings.CopyTargetNotCopied;
    }

    private TextWithNames DescribeNotFoundReason(ObjectGroupResolution resolution)
    {
        // An ambiguous-candidate count is checked before the reason, so an ambiguous resolution is
        // always described by DescribeAmbiguous.
        if (resolution.TryGetAmbiguousCandidatesCount(out var candidateCount))
            return DescribeAmbiguous(candidateCount);

        // A resolution with no ambiguity and no reason breaks the expected contract and throws.
        if (!resolution.TryGetNoConstructionReason(out var reason))
            throw new InvalidOperationException("An instance left without a construction carries the reason");

        switch (reason)
        {
            case NoConstructionReason.PlacementNotSpecified:
                return TextWithNames.Plain(Strings.CopyReasonPlacementNotSpecified);
            case NoConstructionReason.NoAlignedConstructionAfterShift:
                return TextWithNames.Plain(Strings.CopyReasonNoAlignedConstructionAfterShift);
            case NoConstructionReason.NoCandidates:
                return TextWithNames.Plain(Strings.CopyReasonNoCandidates);
            // These two reasons name both the suggested construction and the product, while every
            // other reason uses a fixed string.
            case NoConstructionReason.AlignedConstructionHoldsSameProduct:
                return DescribeConstructionHoldingSameProduct(resolution, Strings.CopyReasonAlignedConstructionHoldsSameProduct);
            case NoConstructionReason.CurrentConstructionHoldsSameProduct:
                return DescribeConstructionHoldingSameProduct(resolution, Strings.CopyReasonCurrentConstructionHoldsSameProduct);
            case NoConstructionReason.CurrentConstructionNeedsShift:
                return TextWithNames.Plain(Strings.CopyReasonCurrentConstructionNeedsShift);
            default:
                // A NoConstructionReason value not handled above throws instead of producing empty
                // text.
                throw new ArgumentOutOfRangeException(nameof(reason), reason, null);
        }
    }

    private TextWithNames DescribeConstructionHoldingSameProduct(
        ObjectGroupResolution resolution,
        string reasonFormat)
    {
        // Both "holds same product" reasons require the resolution to suggest a construction;
        // without one this throws InvalidOperationException.
        if (!resolution.TryGetSuggestedConstruction(out var suggestedConstruction))
            throw new InvalidOperationException("The construction holding the same product is suggested by the resolution");

        var productName = CopyConstructionNames.GetDisplayedProductName(_choice);
        return TextWithNames.Format(reasonFormat, TextWithNames.Name(Names.GetDestinationName(suggestedConstruction)), TextWithNames.Name(productName));
    }

    #endregion

}
