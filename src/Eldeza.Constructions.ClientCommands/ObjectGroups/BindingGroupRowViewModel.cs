/*
 * Shows a BindingGroupChoice as a row. The constructor works out the source label and full path
 * from the choice once. Status, target, reason, placeholder and note texts are worked out again
 * from the choice's current Resolution on every read, so the row keeps no resolution state of its
 * own. When the choice has no source construction path, the source falls back to the
 * removed-construction text. Options, selection and refresh come from GroupChoiceRowViewModel,
 * which calls back into Choice, DeclineOptionText and DescribePrevious here.
 */
#nullable enable
using System.Collections.Generic;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.ClientCommands.ObjectGroups;

/// <summary>
/// Base row for groups that resolve how to bind objects to a construction: by source, mounted or reset.
/// </summary>
public abstract class BindingGroupRowViewModel : GroupChoiceRowViewModel
{
    private readonly BindingGroupChoice _choice;

    /// <summary>
    /// The source label and full path are computed from the choice before the base constructor
    /// runs, so they stay fixed for the row's lifetime.
    /// </summary>
    private protected BindingGroupRowViewModel(BindingGroupChoice choice, ConstructionNames names, IReadOnlyList<GroupObjectViewModel> objects)
        : base(choice, names, GetSourceName(choice, names), GetSourceFullPath(choice), objects)
    {
        Guard.ThrowIf.Argument.IsNull(choice);
        Guard.ThrowIf.Argument.IsNull(names);
        Guard.ThrowIf.Argument.IsNull(objects);

        _choice = choice;
    }

    public override bool HasConstructionTree => false;
    /// <summary>
    /// A choice made by the user wins over everything else. Otherwise a mounted construction and a
    /// kept source binding both count as OnConstruction, and only a resolution with neither loses
    /// the binding. This getter never returns NothingToCopy, so the base HasChoice is true for
    /// every binding row.
    /// </summary>
    public override GroupRowStatus Status
    {
        get
        {
            ObjectGroupResolution resolution = _choice.Resolution;
            if (resolution.IsChosenByUser)
            {
                return GroupRowStatus.ChosenByUser;
            }

            bool isMounted = resolution.TryGetConstruction(out _);
            return isMounted || resolution.KeepsSourceBinding ? GroupRowStatus.OnConstruction : GroupRowStatus.LosesBinding;
        }
    }
    public override TextWithNames TargetName => TextWithNames.Plain(DescribeTarget(isFullPath: false));
    public override string TargetFullPath => DescribeTarget(isFullPath: true);
    /// <summary>
    /// The reason is shown only for rows that lose their binding. Rows that are mounted, keep the
    /// source binding or were chosen by the user get empty text.
    /// </summary>
    public override TextWithNames ReasonText => Status == GroupRowStatus.LosesBinding
        ? TextWithNames.Format(Resources.Strings.ReasonBindingLost, DescribeNotFoundReason(_choice.Resolution)) : TextWithNames.Empty;
    public override TextWithNames PlaceholderText
    {
        get
        {
            ObjectGroupResolution resolution = _choice.Resolution;
            // Unless the source binding is kept, the placeholder just says there is no
            // construction. When it is kept, the text depends on whether the resolution carries an
            // ambiguous-candidates count, and it names the source construction.
            if (!resolution.KeepsSourceBinding)
            {
                return TextWithNames.Plain(Resources.Strings.WithoutConstruction);
            }

            return TextWithNames.Format(resolution.TryGetAmbiguousCandidatesCount(out _)
                    ? Resources.Strings.PlaceholderAmbiguousBindingKept
                    : Resources.Strings.PlaceholderNotFoundBindingKept,
                TextWithNames.Name(SourceConstructionName));
        }
    }
    /// <summary>
    /// The aligned alternative is only pointed out after the user has declined, and it is empty
    /// when the resolution suggests no construction.
    /// </summary>
    public override TextWithNames NoteText => _choice.IsDeclined ? DescribeAlignedAlternative(_choice.Resolution) : TextWithNames.Empty;
    private protected override ObjectGroupChoice Choice => _choice;
    private protected override string DeclineOptionText => Resources.Strings.WithoutConstruction;
    private string SourceConstructionName => GetSourceConstructionName(_choice, Names);

    private protected override TextWithNames DescribePrevious(ObjectGroupResolution previousResolution)
    {
        Guard.ThrowIf.Argument.IsNull(previousResolution);

        // A previous mounted resolution is named by its short destination name. If there is none,
        // the text is the kept source binding, or no construction.
        if (previousResolution.TryGetConstruction(out ConstructionCandidate? mountedConstruction))
        {
            return TextWithNames.Name(Names.GetDestinationName(mountedConstruction));
        }

        return !previousResolution.KeepsSourceBinding
            ? TextWithNames.Plain(Resources.Strings.WithoutConstruction)
            : TextWithNames.Format(Resources.Strings.ResolutionBindingKept, TextWithNames.Name(SourceConstructionName));
    }

    private static string GetSourceName(BindingGroupChoice choice, ConstructionNames names)
    {
        string constructionName = GetSourceConstructionName(choice, names);
        // Objects nested in source objects get a formatted label, so their row can be told apart
        // from the top-level row of the same source construction.
        return choice.AreInstancesNestedInSources
            ? string.Format(Resources.Strings.SourceNameOfNestedObjects, constructionName)
            : constructionName;
    }

    private static string GetSourceConstructionName(BindingGroupChoice choice, ConstructionNames names)
    {
        return choice.TryGetSourceConstructionPath(out ConstructionPath? sourcePath)
            ? names.GetSourceName(sourcePath) : Resources.Strings.RemovedConstruction;
    }

    private static string GetSourceFullPath(BindingGroupChoice choice)
    {
        return choice.TryGetSourceConstructionPath(out ConstructionPath? sourcePath) ? sourcePath.Text : Resources.Strings.RemovedConstruction;
    }

    /// <summary>
    /// The checks run in a fixed order. A removed source construction comes first, then an
    /// ambiguous count, and only when neither applies is the reason that nothing was found by
    /// placement.
    /// </summary>
    private static TextWithNames DescribeNotFoundReason(ObjectGroupResolution resolution)
    {
        return resolution.TryGetNoConstructionReason(out NoConstructionReason reason) && reason == NoConstructionReason.SourceConstructionRemoved
            ? TextWithNames.Plain(Resources.Strings.ReasonSourceConstructionRemoved)
            : resolution.TryGetAmbiguousCandidatesCount(out int ambiguousCount) ? DescribeAmbiguous(ambiguousCount)
            : TextWithNames.Plain(Resources.Strings.ReasonNotFoundByPlacement);
    }

    private string DescribeTarget(bool isFullPath)
    {
        ObjectGroupResolution resolution = _choice.Resolution;
        // With a mounted construction the target is its full path or short destination name.
        // Otherwise it is the source construction when the binding is kept, or the no-construction
        // text.
        if (resolution.TryGetConstruction(out ConstructionCandidate? construction))
        {
            return isFullPath ? construction.Path.Text : Names.GetDestinationName(construction);
        }

        return resolution.KeepsSourceBinding
            ? (isFullPath ? SourceFullPath : SourceConstructionName) : Resources.Strings.WithoutConstruction;
    }
}
