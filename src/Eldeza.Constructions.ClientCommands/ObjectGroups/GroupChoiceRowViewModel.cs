/*
 * Supplies the shared behaviour of rows where the user picks one construction candidate for an
 * object group or declines them all. The constructor builds one option per candidate of the
 * choice, in the choice's order, and adds a decline option last. Reading and setting the selection
 * go straight to the ObjectGroupChoice, so the selected option is derived from the choice rather
 * than stored. Refresh rebuilds option texts and raises change notifications for all properties.
 * Derived rows supply the choice, the decline label, the text for a previous resolution and
 * optional hooks for the object list and candidate text.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.ClientCommands.Resources;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.Constructions.ClientCommands.ObjectGroups;

/// <summary>
/// Row of an object group whose resolution is chosen by selecting one construction candidate.
/// </summary>
public abstract class GroupChoiceRowViewModel : GroupRowViewModel
{
    /// <summary>
    /// Groups with at most this many objects are shown expanded at first.
    /// </summary>
    private const int ExpandedObjectsLimit = 3;

    private readonly List<ObjectGroupOptionViewModel> _options = new();
    private readonly ObjectGroupOptionViewModel _declineOption;
    private bool _isExpanded;

    private protected GroupChoiceRowViewModel(ObjectGroupChoice choice, ConstructionNames names, string sourceName, string sourceFullPath,
        IReadOnlyList<GroupObjectViewModel> objects)
        : base(sourceName, sourceFullPath)
    {
        Guard.ThrowIf.Argument.IsNull(choice);
        Guard.ThrowIf.Argument.IsNull(names);
        Guard.ThrowIf.Argument.IsNull<string>(sourceName);
        Guard.ThrowIf.Argument.IsNull<string>(sourceFullPath);
        Guard.ThrowIf.Argument.IsNull(objects);

        Names = names;
        Objects = objects;
        // Small groups start open and larger ones start closed: 3 objects are shown expanded, 4
        // collapsed.
        _isExpanded = objects.Count <= ExpandedObjectsLimit;

        foreach (ConstructionCandidate candidate in choice.Candidates)
        {
            _options.Add(new ObjectGroupOptionViewModel(candidate));
        }
        // The decline option has no candidate. It is added after all candidate options, so it is
        // always last, and DescribeOption gives it DeclineOptionText.
        _declineOption = new ObjectGroupOptionViewModel(candidate: null);
        _options.Add(_declineOption);
    }

    /// <summary>
    /// Collapsed header when the placeholder is shown: which bindings the decision concerns.
    /// </summary>
    public abstract TextWithNames PlaceholderText { get; }
    /// <summary>
    /// Collapsed header note: why no candidate fits where the objects were copied from.
    /// </summary>
    public abstract TextWithNames NoteText { get; }
    public IReadOnlyList<ObjectGroupOptionViewModel> Options => _options;
    public ObjectGroupOptionViewModel SelectedOption
    {
        get => ResolveSelectedOption();
        set
        {
            // Setting null, or the option that is already selected, does nothing, so selecting the
            // same option again never calls Choose or Decline a second time.
            if (value is null || ReferenceEquals(value, ResolveSelectedOption()))
            {
                return;
            }
            // A candidate option calls Choose with that exact candidate instance. Any option
            // without a candidate means declining.
            if (value.TryGetCandidate(out ConstructionCandidate? candidate))
            {
                Choice.Choose(candidate);
                return;
            }
            Choice.Decline();
        }
    }
    public bool HasCandidates => Choice.Candidates.Count > 0;
    /// <summary>
    /// A row has a choice unless its status is NothingToCopy, and that status also hides the
    /// previous-resolution text and the changed flag.
    /// </summary>
    public override bool HasChoice => Status != GroupRowStatus.NothingToCopy;
    /// <summary>
    /// The previous resolution is shown only when the row has a choice and the choice reports one.
    /// IsChanged follows the same test.
    /// </summary>
    public TextWithNames PreviousText =>
        TryGetShownPreviousResolution(out ObjectGroupResolution? previousResolution)
            ? TextWithNames.Format(Resources.Strings.PreviousResolution, DescribePrevious(previousResolution)) : TextWithNames.Empty;
    public override bool IsChanged => TryGetShownPreviousResolution(out _);
    /// <summary>
    /// Whether a row has selected the construction by aligning the drawn content rather than by the user.
    /// </summary>
    public virtual bool ShowsShiftHint => false;
    public IReadOnlyList<GroupObjectViewModel> Objects { get; }
    public virtual string ObjectsHeader => Resources.StringsCountedNouns.Format(Objects.Count, "ObjectsCounted");
    /// <summary>
    /// Whether the list of objects is shown.
    /// </summary>
    public bool IsExpanded
    {
        get => _isExpanded;
        set
        {
            if (_isExpanded == value)
            {
                return;
            }
            _isExpanded = value;
            OnPropertyChanged();
        }
    }

    private protected abstract ObjectGroupChoice Choice { get; }
    private protected abstract string DeclineOptionText { get; }
    private protected ConstructionNames Names { get; }

    private protected abstract TextWithNames DescribePrevious(ObjectGroupResolution previousResolution);

    internal override void Refresh()
    {
        // Objects are refreshed before option texts are rebuilt. Listeners are told last, in one
        // notification for all properties.
        RefreshObjects();
        foreach (ObjectGroupOptionViewModel option in _options)
        {
            // Option texts are rebuilt each time because the markers for the current and aligned
            // construction come from the choice's state at that moment.
            option.Text = DescribeOption(option);
        }

        OnAllPropertiesChanged();
    }
    private protected static List<GroupObjectViewModel> CreateObjects(IReadOnlyList<CloneSourceObject> instances)
    {
        Guard.ThrowIf.Argument.IsNull(instances);

        var objects = new List<GroupObjectViewModel>(instances.Count);
        foreach (CloneSourceObject instance in instances)
        {
            objects.Add(new GroupObjectViewModel(instance.Name));
        }
        return objects;
    }

    /// <summary>
    /// The count is formatted as a counted noun and then inserted into the ambiguous-reason text.
    /// </summary>
    private protected static TextWithNames DescribeAmbiguous(int ambiguousCandidatesCount)
    {
        return TextWithNames.Plain(string.Format(Resources.Strings.ReasonAmbiguous,
            Resources.StringsCountedNouns.Format(ambiguousCandidatesCount, "ConstructionsCounted")));
    }

    /// <summary>
    /// Called before the object list is used, for rows whose objects change between resolutions.
    /// </summary>
    private protected virtual void RefreshObjects()
    {
    }

    /// <summary>
    /// Appends candidate-specific information to the text of the option for that candidate.
    /// </summary>
    private protected virtual string DescribeCandidate(string label, ConstructionCandidate candidate)
    {
        Guard.ThrowIf.Argument.IsNull(label);
        return label;
    }

    private protected TextWithNames DescribeAlignedAlternative(ObjectGroupResolution resolution)
    {
        Guard.ThrowIf.Argument.IsNull(resolution);

        return resolution.TryGetSuggestedConstruction(out ConstructionCandidate? alignedCandidate)
            ? TextWithNames.Format(Resources.Strings.AlignedAlternative, TextWithNames.Name(Names.GetDestinationName(alignedCandidate))) : TextWithNames.Empty;
    }

    /// <summary>
    /// The previous resolution of the choice, shown only for rows that have a choice.
    /// </summary>
    private bool TryGetShownPreviousResolution([NotNullWhen(true)] out ObjectGroupResolution? previousResolution)
    {
        // Without a choice no previous resolution is reported, even if the choice holds one.
        if (!HasChoice)
        {
            previousResolution = null;
            return false;
        }

        return Choice.TryGetPreviousResolution(out previousResolution);
    }

    private ObjectGroupOptionViewModel ResolveSelectedOption()
    {
        // Declining is checked before the resolution, so a declined row always shows the decline
        // option.
        if (Choice.IsDeclined)
        {
            return _declineOption;
        }

        // With no construction in the resolution and no decline, nothing is selected and null is
        // returned despite the non-null type.
        return Choice.Resolution.TryGetConstruction(out ConstructionCandidate? candidate) ? FindCandidateOption(candidate) : null!;
    }

    private ObjectGroupOptionViewModel FindCandidateOption(ConstructionCandidate candidate)
    {
        foreach (ObjectGroupOptionViewModel option in _options)
        {
            // Options are matched by reference, so the resolution must return the same candidate
            // instances that the options were built from.
            if (option.TryGetCandidate(out ConstructionCandidate? optionCandidate) && ReferenceEquals(optionCandidate, candidate))
            {
                return option;
            }
        }

        // Reached only when the resolved construction is not one of the choice's candidates
        // captured in the constructor.
        throw new KeyNotFoundException("The candidate has no option in the row");
    }

    private string DescribeOption(ObjectGroupOptionViewModel option)
    {
        if (!option.TryGetCandidate(out ConstructionCandidate? candidate))
        {
            return DeclineOptionText;
        }

        string text = Names.GetDestinationName(candidate);
        // The current-construction mark takes precedence. A candidate that is both current and
        // aligned gets only OptionByCurrentConstruction, and the aligned mark applies only to
        // other candidates.
        if (candidate.ConstructionId == Choice.CurrentConstructionId)
        {
            text = string.Format(Resources.Strings.OptionByCurrentConstruction, text);
        }
        else if (Choice.IsAligned(candidate))
        {
            text = string.Format(Resources.Strings.OptionAligned, text);
        }

        // Derived rows may add candidate-specific text after the marker. The default returns the
        // label unchanged.
        return DescribeCandidate(text, candidate);
    }
}
