/*
 * Backs the construction choice window and keeps three things in step: the tree selection, the
 * option view models and the model's chosen option. The constructor builds the tree and the
 * creation and without-constructions options, then selects the already chosen place before
 * subscribing to every node and to the model. Selecting a place node calls Choose on the model.
 * The model's Changed event then rebuilds Result, refreshes every option view model, reselects the
 * chosen place and raises notifications for Result, CanAccept and AcceptText. _selectedNode tracks
 * the one selected node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.ImportToProject.Visualization.Resources;

namespace Eldeza.ImportToProject.Visualization.IfcModelConstructions;

internal sealed class IfcModelConstructionChoiceViewModel : INotifyPropertyChanged
{
    private readonly IfcModelConstructionChoiceModel _model;
    private readonly IfcModelConstructionChoiceTree _tree;
    private IfcModelConstructionChoiceNodeViewModel? _selectedNode;
    /// <summary>
    /// This keeps the last size given to FitPlanInto so that each Result rebuilt in OnModelChanged
    /// is fitted the same way. It stays at its default until FitPlanInto is first called.
    /// </summary>
    private IfcModelConstructionPlanAvailableSize _availablePlanSize;

    internal IfcModelConstructionChoiceViewModel(IfcModelConstructionChoiceModel model)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        _model = model;
        _tree = IfcModelConstructionChoiceTree.Build(model);

        CreationOption = new IfcModelConstructionOptionViewModel(model, model.CreationOption, Strings.IfcModelConstructionCreateFromFile);
        WithoutConstructionsOption = new IfcModelConstructionOptionViewModel(model, IfcModelConstructionChoiceOption.WithoutConstructions,
            Strings.IfcModelConstructionChoiceWithoutConstructions);
        Result = new IfcModelConstructionResultViewModel(model, default);

        // This runs before the node subscriptions below, so setting IsSelected here does not reach
        // OnNodeChanged or call Choose.
        SelectChosenPlace();

        foreach (var node in _tree.Nodes)
            node.PropertyChanged += OnNodeChanged;

        model.Changed += OnModelChanged;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public IReadOnlyList<IfcModelConstructionChoiceNodeViewModel> Tree => _tree.Roots;

    public bool IsWithoutPlaces => _tree.Roots.Count == 0;

    public IfcModelConstructionOptionViewModel CreationOption { get; }

    public IfcModelConstructionOptionViewModel WithoutConstructionsOption { get; }

    public IfcModelConstructionResultViewModel Result { get; private set; }

    public bool CanAccept => _model.CanAccept;

    public string AcceptText
    {
        get
        {
            // In update mode the accept text is fixed, whatever option is chosen.
            if (_model.Mode == IfcModelConstructionChoiceMode.Update)
                return Strings.IfcModelConstructionAcceptUpdate;

            var chosenOption = _model.ChosenOption;

            if (chosenOption.TryGetPlace(out var place))
                return place.InsertionTarget.HasValue ? Strings.IfcModelConstructionAcceptInsert : Strings.IfcModelConstructionAcceptWithoutInsertion;

            if (chosenOption.TryGetCreationRoot(out _))
                return Strings.IfcModelConstructionAcceptWithoutInsertion;

            // Any option that is neither a place nor the creation root must be the
            // without-constructions option, otherwise this throws.
            Guard.ThrowIf.Invariant.Failed(chosenOption.IsWithoutConstructions,
                "The option must be a place, the creation from the file or the import without constructions");

            return Strings.IfcModelConstructionAcceptWithoutConstructions;
        }
    }

    internal void FitPlanInto(IfcModelConstructionPlanAvailableSize availableSize)
    {
        _availablePlanSize = availableSize;
        Result.FitPlanInto(availableSize);
    }

    private void SelectChosenPlace()
    {
        var chosenPlace = _tree.Places.FirstOrDefault(place => place.IsChosen);
        var previousNode = _selectedNode;
        // _selectedNode is set before the IsSelected setters run, so the OnNodeChanged calls these
        // raise already see the new selection.
        _selectedNode = chosenPlace;

        if (previousNode != null && previousNode != chosenPlace)
            previousNode.IsSelected = false;

        if (chosenPlace != null)
            chosenPlace.IsSelected = true;
    }

    private void OnNodeChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(IfcModelConstructionChoiceNodeViewModel.IsSelected) || sender is not IfcModelConstructionChoiceNodeViewModel node)
            return;

        // A deselection clears the tracking only when it concerns the tracked node. Deselecting
        // any other node changes nothing.
        if (!node.IsSelected)
        {
            if (node == _selectedNode)
                _selectedNode = null;

            return;
        }

        var previousNode = _selectedNode;
        _selectedNode = node;

        if (previousNode != null && previousNode != node)
            previousNode.IsSelected = false;

        // Branch nodes can be selected, but only place nodes change the model's choice.
        if (node is IfcModelConstructionChoicePlaceViewModel place)
            _model.Choose(place.Option);
    }

    private void OnModelChanged(object? sender, EventArgs e)
    {
        // Result is replaced rather than updated, and the new one gets the stored plan size.
        Result = new IfcModelConstructionResultViewModel(_model, _availablePlanSize);

        foreach (var place in _tree.Places)
            place.OnChoiceChanged();

        CreationOption.OnChoiceChanged();
        WithoutConstructionsOption.OnChoiceChanged();

        SelectChosenPlace();

        OnPropertyChanged(nameof(Result));
        OnPropertyChanged(nameof(CanAccept));
        OnPropertyChanged(nameof(AcceptText));
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
