namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix;

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Eldeza.Constructions.ClientCommands.MapToConstruction;
using Eldeza.Constructions.Commands;
using Eldeza.Constructions.ClientCommands.ObjectGroups;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Row of the list of the instances whose mapping of nested elements must be recomputed.
/// It selects a fix for the row and builds the mapping of its instance.
/// </summary>
public sealed class MappingFixRowViewModel : INotifyPropertyChanged
{
    private readonly MapToConstructionModel? _model;
    private readonly string _cannotMapText;
    private readonly ConstructionCandidate? _mappedCandidate;
    private readonly string _mappedConstructionName;
    private readonly List<FixOptionViewModel> _options = new();
    private readonly FixOptionViewModel _keepOption = FixOptionViewModel.Keep();
    private readonly FixOptionViewModel _removeOption = FixOptionViewModel.Remove();
    private int _otherInstancesOnFinalPlaceCount;
    private bool _hasFreeConstructionOption;

    private MappingFixRowViewModel(
        ProductInstanceId instanceId,
        string objectName,
        string problemText,
        MapToConstructionModel? model,
        string cannotMapText,
        ConstructionCandidate? mappedCandidate,
        string mappedConstructionName)
    {
        InstanceId = instanceId;
        ObjectName = objectName;
        ProblemText = problemText;

        _model = model;
        _cannotMapText = cannotMapText;
        _mappedCandidate = mappedCandidate;
        _mappedConstructionName = mappedConstructionName;
    }

    /// <summary>Raised when any observable result of the row changes.</summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>Raised when the user selects another fix for the row.</summary>
    internal event EventHandler? SelectionChanged;

    /// <summary>Name of the object of the mapped instance.</summary>
    public string ObjectName { get; }

    /// <summary>Reason of the required fix for the instance.</summary>
    public string ProblemText { get; }

    /// <summary>True when the instance can be fixed; the row is not read-only.</summary>
    public bool HasChoice => _options.Count > 0;

    /// <summary>Fixes applicable to the row.</summary>
    public IReadOnlyList<FixOptionViewModel> Options => _options;

    /// <summary>Fix selected for the row.</summary>
    public FixOptionViewModel? SelectedOption
    {
        // The getter derives the option from RemovesInstance and the model's selected candidate,
        // so the model's selection is the single source of truth and no separate field can drift
        // from it.
        get => ResolveSelectedOption();
        set
        {
            if (value is null)
                return;

            Guard.ThrowIf.Precondition.Failed(HasChoice, "Only a row with a choice has options to select");

            // Reselecting the current option raises no events, so the owner does not recount
            // occupancy for a click that changes nothing.
            if (ReferenceEquals(value, ResolveSelectedOption()))
                return;

            // The removal flag is set before the candidate so that ResolveSelectedOption returns
            // the remove option even while the model still holds a candidate.
            RemovesInstance = value.Removes;

            // Keep and remove both clear the selected candidate; only a construction option sets
            // it.
            if (_model is not null)
                _model.Choice.SelectedCandidate =
                    value.TryGetConstruction(out ConstructionCandidate? candidate) ? candidate : null;
            // An empty property name tells WPF bindings that every property of the row may have
            // changed, since all texts and the status derive from the selection.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            // SelectionChanged fires after the row's own refresh so the owner can recount places
            // and call UpdatePlacesOccupancy on every row.
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Current state of the fix of the row.</summary>
    public FixRowStatus Status =>
        !HasChoice ? FixRowStatus.CannotBeFixed :
        !WillBeFixed ? FixRowStatus.NotChosen :
        FixRowStatus.WillBeFixed;

    /// <summary>Result of the fix of the row, e.g. the construction the instance moves to.</summary>
    public string OutcomeText =>
        _model is null || RemovesInstance ? string.Empty :
        _model.Choice.SelectedCandidate is { } selected
            ? PlacementChangeTexts.DescribeMove(_model.Analysis.RootConstructionPlacementInHost, selected.Placement)
        : _mappedCandidate is null
            ? Eldeza.Constructions.ClientCommands.Resources.Strings.FixOutcomeChoosePlace
        : WillBeFixed
            ? string.Format(Eldeza.Constructions.ClientCommands.Resources.Strings.FixOutcomeRemainsAlone, _mappedConstructionName)
        : string.Empty;

    /// <summary>Reason the row needs a choice.</summary>
    public string HintText =>
        !HasChoice || WillBeFixed ? string.Empty :
        _model is null ? _cannotMapText :
        _model.Choice.SelectedCandidate is not null
            ? _hasFreeConstructionOption
                ? Eldeza.Constructions.ClientCommands.Resources.Strings.FixHintPlaceSharedChooseOtherOrRemove
                : Eldeza.Constructions.ClientCommands.Resources.Strings.FixHintPlaceSharedRemove
        : _mappedCandidate is null
            ? string.Empty
        : _otherInstancesOnFinalPlaceCount > 0
            ? _hasFreeConstructionOption
                ? Eldeza.Constructions.ClientCommands.Resources.Strings.FixHintChooseOtherPlaceOrRemoveInstance
                : Eldeza.Constructions.ClientCommands.Resources.Strings.FixHintRemoveExtraInstance
        : _mappedCandidate.HasMappedInstanceOfSameProduct
            ? string.Format(
                Eldeza.Constructions.ClientCommands.Resources.Strings.FixHintChooseCurrentPlaceToAlign,
                DescribeCurrentMapping(_mappedCandidate))
        : string.Empty;

    /// <summary>Removal of the instance; empty text when the instance is not removed.</summary>
    public string RemovalText =>
        RemovesInstance ? Eldeza.Constructions.ClientCommands.Resources.Strings.FixOutcomeRemoved : string.Empty;

    /// <summary>Changes of the bindings of the nested objects; empty text when they are not changed.</summary>
    public string NestedBindingsText =>
        _model?.Choice.SelectedCandidate is null ? string.Empty : DescribeNestedBindings(_model);

    /// <summary>Reason the row cannot be fixed; empty text when the row has a choice.</summary>
    public string CannotFixText => HasChoice ? string.Empty : _cannotMapText;

    /// <summary>Identifier of the mapped instance of the row.</summary>
    internal ProductInstanceId InstanceId { get; }

    /// <summary>True when the selected fix resolves the problem of the row; false otherwise.</summary>
    internal bool WillBeFixed =>
        RemovesInstance
            ? true :
        !TryGetFinalPlace(out ProductOnConstruction finalPlace)
            ? false :
        !MapsInstance && _model!.Analysis.HasMisalignedPlacement
            ? false :
        _otherInstancesOnFinalPlaceCount == 0;

    /// <summary>True when the fix removes the instance from the part.</summary>
    internal bool RemovesInstance { get; private set; }

    /// <summary>True when the fix maps the instance to a construction; false when only the placement changes.</summary>
    internal bool MapsInstance => _model?.Choice.SelectedCandidate is not null;

    /// <summary>Creates a row whose instance can be fixed by a choice.</summary>
    internal static MappingFixRowViewModel Fixable(
        ProductInstanceId instanceId,
        MapToConstructionModel model,
        string objectName,
        string problemText,
        ConstructionCandidate? defaultConstruction,
        ConstructionCandidate? mappedCandidate,
        string mappedConstructionName)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(instanceId.IsValid, nameof(instanceId));
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(objectName, nameof(objectName));
        Guard.ThrowIf.Argument.IsNull(problemText, nameof(problemText));
        Guard.ThrowIf.Argument.IsNull(mappedConstructionName, nameof(mappedConstructionName));

        // The default candidate is written into the model before the options are built, so that
        // ResolveSelectedOption can already match it against an option.
        model.Choice.SelectedCandidate = defaultConstruction;

        var row = new MappingFixRowViewModel(
            instanceId, objectName, problemText, model, string.Empty, mappedCandidate, mappedConstructionName);
        row.AddOptions(model);
        return row;
    }

    /// <summary>Creates a row of an instance whose part has no matching construction; it can only be removed.</summary>
    internal static MappingFixRowViewModel WithoutPlace(
        ProductInstanceId instanceId,
        string objectName,
        string problemText,
        string missingPlaceText)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(instanceId.IsValid, nameof(instanceId));
        Guard.ThrowIf.Argument.IsNull(objectName, nameof(objectName));
        Guard.ThrowIf.Argument.IsNull(problemText, nameof(problemText));
        Guard.ThrowIf.Argument.IsNull(missingPlaceText, nameof(missingPlaceText));

        var row = new MappingFixRowViewModel(
            instanceId, objectName, problemText, model: null, cannotMapText: missingPlaceText,
            mappedCandidate: null, mappedConstructionName: string.Empty);
        // Without a model there is no construction option, so keep and remove are the only
        // choices; the row still has a choice.
        row._options.Add(row._keepOption);
        row._options.Add(row._removeOption);
        return row;
    }

    /// <summary>Creates a row whose instance cannot be fixed.</summary>
    internal static MappingFixRowViewModel NotFixable(
        ProductInstanceId instanceId, string objectName, string problemText, string cannotFixText)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(instanceId.IsValid, nameof(instanceId));
        Guard.ThrowIf.Argument.IsNull(objectName, nameof(objectName));
        Guard.ThrowIf.Argument.IsNull(problemText, nameof(problemText));
        Guard.ThrowIf.Argument.IsNull(cannotFixText, nameof(cannotFixText));

        return new MappingFixRowViewModel(
            instanceId, objectName, problemText, model: null, cannotFixText,
            mappedCandidate: null, mappedConstructionName: string.Empty);
    }

    /// <summary>Builds the operations under which the instance is fixed by the selected fix for the row.</summary>
    internal InstanceConstructionMapping BuildMapping()
    {
        Guard.ThrowIf.Variable.IsNull(_model, nameof(_model));
        return _model.BuildMapping();
    }

    /// <summary>Tries to return the place where the instance resides under the selected fix for the row.</summary>
    [MemberNotNullWhen(true, nameof(_model))]
    internal bool TryGetFinalPlace(out ProductOnConstruction finalPlace)
    {
        // A removed instance occupies no place, so it never adds to the count of any place.
        if (_model is null || RemovesInstance)
        {
            finalPlace = default;
            return false;
        }

        // With no construction selected, the instance stays on its current mapping, so that
        // mapping is the final place; with neither, the instance has no place yet.
        ConstructionCandidate? placeCandidate = _model.Choice.SelectedCandidate ?? _mappedCandidate;
        if (placeCandidate is null)
        {
            finalPlace = default;
            return false;
        }

        finalPlace = new ProductOnConstruction(_model.Analysis.Product, placeCandidate.ConstructionId);
        return true;
    }

    /// <summary>Updates how many other instances occupy the places the fixes can use.</summary>
    internal void UpdatePlacesOccupancy(IReadOnlyDictionary<ProductOnConstruction, int> instancesCountByPlace)
    {
        Guard.ThrowIf.Argument.IsNull(instancesCountByPlace, nameof(instancesCountByPlace));

        if (_model is null)
            return;

        // The count excludes this row itself; for example, a dictionary value of 2 for the row's
        // own final place yields 1 other instance.
        int otherInstancesCount = TryGetFinalPlace(out ProductOnConstruction finalPlace)
            ? CountOtherInstancesOn(finalPlace, instancesCountByPlace) : 0;
        bool hasFreeConstructionOption = HasFreeConstructionOption(_model.Analysis.Product, instancesCountByPlace);
        // Notification is skipped when neither value changed, so recounting all rows after each
        // selection does not refresh every row's bindings.
        if (otherInstancesCount == _otherInstancesOnFinalPlaceCount
            && hasFreeConstructionOption == _hasFreeConstructionOption)
        {
            return;
        }

        _otherInstancesOnFinalPlaceCount = otherInstancesCount;
        _hasFreeConstructionOption = hasFreeConstructionOption;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
    }

    private static string DescribeNestedBindings(MapToConstructionModel model)
    {
        if (!model.ChangesNestedBindings)
            return string.Empty;

        int groupedInstancesCount = 0;
        foreach (BindingGroupChoice choice in model.BindingChoices)
            groupedInstancesCount += choice.Instances.Count;

        int objectsBecomingUnbound = model.ObjectsLosingBindingCount;
        if (objectsBecomingUnbound == 0)
            return Eldeza.Constructions.ClientCommands.Resources.Strings.FixNestedBindingsFollow;

        string objectsText = Eldeza.Constructions.ClientCommands.Resources.StringsCountedNouns.Format(
            objectsBecomingUnbound, "NestedObjectsBecomingUnboundCounted");
        // When every grouped instance loses its binding, only the count is shown; otherwise the
        // text says the rest follow except that count.
        return objectsBecomingUnbound == groupedInstancesCount
            ? objectsText
            : string.Format(
                Eldeza.Constructions.ClientCommands.Resources.Strings.FixNestedBindingsFollowExcept, objectsText);
    }

    private static string DescribeCurrentMapping(ConstructionCandidate mappedCandidate) =>
        string.Format(Eldeza.Constructions.ClientCommands.Resources.Strings.FixOptionCurrentMapping,
            mappedCandidate.Path.Text);

    private void AddOptions(MapToConstructionModel model)
    {
        _options.Add(_keepOption);
        foreach (ConstructionCandidate candidate in model.Choice.Candidates)
        {
            bool isCurrentMapping = _mappedCandidate is not null
                && candidate.ConstructionId == _mappedCandidate.ConstructionId;
            // The current mapping is offered as a construction option only when its placement is
            // misaligned, since only then does choosing it change anything; otherwise keep already
            // means staying there.
            if (!isCurrentMapping || model.Analysis.HasMisalignedPlacement)
            {
                string text = isCurrentMapping
                    ? DescribeCurrentMapping(candidate) : model.Choice.Describe(candidate);
                _options.Add(FixOptionViewModel.Construction(candidate, text));
            }
        }
        _options.Add(_removeOption);
    }

    private bool HasFreeConstructionOption(
        ProductId product, IReadOnlyDictionary<ProductOnConstruction, int> instancesCountByPlace)
    {
        // The current mapping counts as a free place when no other instance occupies it, even if
        // it has no option of its own.
        if (_mappedCandidate is not null &&
            CountOtherInstancesOn(
                new ProductOnConstruction(product, _mappedCandidate.ConstructionId), instancesCountByPlace) == 0)
        {
            return true;
        }
        foreach (FixOptionViewModel option in _options)
        {
            if (option.TryGetConstruction(out ConstructionCandidate? candidate) &&
                CountOtherInstancesOn(
                    new ProductOnConstruction(product, candidate.ConstructionId), instancesCountByPlace) == 0)
            {
                return true;
            }
        }
        return false;
    }

    private int CountOtherInstancesOn(
        ProductOnConstruction place, IReadOnlyDictionary<ProductOnConstruction, int> instancesCountByPlace)
    {
        instancesCountByPlace.TryGetValue(place, out int instancesCount);
        // The row's own instance is subtracted only from its own final place, so a place it merely
        // could move to reports everyone there.
        return TryGetFinalPlace(out ProductOnConstruction finalPlace) && finalPlace == place
            ? instancesCount - 1 : instancesCount;
    }

    private FixOptionViewModel ResolveSelectedOption()
    {
        if (RemovesInstance)
            return _removeOption;

        if (_model?.Choice.SelectedCandidate is not { } selectedCandidate)
            return _keepOption;

        foreach (FixOptionViewModel option in _options)
        {
            if (option.TryGetConstruction(out ConstructionCandidate? candidate) &&
                ReferenceEquals(candidate, selectedCandidate))
            {
                return option;
            }
        }
        // The selected candidate is compared by reference, so it must be one of the model's
        // candidates that AddOptions wrapped.
        throw new KeyNotFoundException("The selected construction has no option in the row");
    }
}
