/*
 * Edits the ordered rule list of whichever specific profile tree item is current, shown through
 * CurrentSelectionRules as view models. The view models come from a caching factory's GetOrCreate.
 * IndexOf, Remove and Move on the collection find entries only if that factory returns an equal
 * view model for the same rule item. Each add, duplicate, remove or move first changes the tree
 * item, then applies the matching change to the collection, so both keep the same order. Duplicate
 * and remove requests arrive through per-rule commands that call back into this class. Changing
 * the current specific item rebuilds the whole list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.JointElementsSelectionProfile.Visualization.Implementation.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.TreeItems;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.Windows.Input;
using Prisarix.Extensions;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class EditJointElementsSelectionRulesViewModel :
    IEditJointElementsSelectionRulesViewModel
{
    private readonly IConcurrentJointElementsSelectionProfileItemsFactory _itemsFactory;
    /// <summary>
    /// Maps a rule item to its view model; it is the GetOrCreate of the caching factory built in
    /// the constructor.
    /// </summary>
    private readonly Func<JointElementSelectionRuleItem, IJointElementSelectionRuleViewModel> _viewModelSelector;

    private IJointElementSelectionRuleViewModel? _selectedRule;
    private SpecificJointElementSelectionProfileTreeItem? _specificJointElementSelectionProfileTreeItem;

    public EditJointElementsSelectionRulesViewModel(
        IAsyncLifetime lifetime,
        IConcurrentJointElementsSelectionProfileItemsFactory itemsFactory,
        IFactory<IJointElementSelectionRuleCommandFactory, ICachingJointElementSelectionRuleViewModelFactory>
            cachingRuleViewModelFactoryCreator)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(cachingRuleViewModelFactoryCreator);
        Guard.ThrowIf.Argument.IsNull(itemsFactory);

        _itemsFactory = itemsFactory;
        // The factory is given delegates to this instance's DuplicateRule and RemoveRule, so each
        // rule's Remove and Duplicate commands act on the current specific item here.
        var commandFactory = new JointElementSelectionRuleCommandFactory(DuplicateRule, RemoveRule);
        var cachedFactory = cachingRuleViewModelFactoryCreator.Create(lifetime, commandFactory);
        _viewModelSelector = cachedFactory.GetOrCreate;
        CurrentSelectionRules = new ObservableCollection<IJointElementSelectionRuleViewModel>();
        // Adding is allowed only while a specific profile item is current.
        AddRuleCommand = new RelayCommand(_ => IsTreeItemSelected, _ => AddRule());
        MoveUpRuleCommand = new RelayCommand(_ => CanMoveSelectedRuleUp(), _ => MoveSelectedRuleUp());
        MoveDownRuleCommand = new RelayCommand(_ => CanMoveSelectedRuleDown(), _ => MoveSelectedRuleDown());
        // The command parameter must be a boxed int; any other parameter disables the command.
        MoveSelectedRuleToCommand = new RelayCommand(index => CanMoveSelectedRuleTo(index), index => MoveSelectedRuleTo(index));
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    public ObservableCollection<IJointElementSelectionRuleViewModel> CurrentSelectionRules { get; }

    public IJointElementSelectionRuleViewModel? SelectedRule
    {
        get => _selectedRule;
        set
        {
            // Object equality: reassigning the same view model raises no notification.
            if (Equals(value, _selectedRule)) return;
            _selectedRule = value;
            OnPropertyChanged();
        }
    }

    public ISpecificJointElementSelectionProfileTreeItem? SpecificJointElementSelectionProfileTreeItem
    {
        get => _specificJointElementSelectionProfileTreeItem;
        private set
        {
            // A non-null value must be the concrete SpecificJointElementSelectionProfileTreeItem
            // or the cast throws; null passes through and empties the rule list.
            if (Equals(value, _specificJointElementSelectionProfileTreeItem)) return;
            _specificJointElementSelectionProfileTreeItem = (SpecificJointElementSelectionProfileTreeItem)value!;
            OnPropertyChanged();
            // The list is rebuilt after the notification, and only when the item actually changed.
            UpdateCurrentSelectionRules();
        }
    }

    public ICommand AddRuleCommand { get; }
    public ICommand MoveUpRuleCommand { get; }
    public ICommand MoveDownRuleCommand { get; }
    public ICommand MoveSelectedRuleToCommand { get; }

    public void SetSpecificJointElementSelectionProfileTreeItem(
        ISpecificJointElementSelectionProfileTreeItem? specificProfileTreeItem)
    {
        // The selected rule is cleared first, so it is dropped even when the same specific item is
        // passed again, a case in which the list is not rebuilt.
        SelectedRule = null;
        SpecificJointElementSelectionProfileTreeItem = specificProfileTreeItem;
    }

    public void SelectRule(IJointElementSelectionRuleItem ruleItem)
    {
        Guard.ThrowIf.Argument.IsNull(ruleItem);

        var parentProfile = ruleItem.GetParentOrThrow<SpecificJointElementSelectionProfileTreeItem>();
        // The rule's parent becomes current, rebuilding the list if it differs, before the rule is
        // selected, so the selected view model is already in the rebuilt list.
        SetSpecificJointElementSelectionProfileTreeItem(parentProfile);
        SelectedRule = _viewModelSelector((JointElementSelectionRuleItem)ruleItem);
    }

    /// <summary>
    /// Lets the compiler treat SelectedRuleItem and the specific item as non-null after a true
    /// check, which the Can and Move methods rely on.
    /// </summary>
    [MemberNotNullWhen(true, nameof(SelectedRuleItem))]
    [MemberNotNullWhen(true, nameof(_specificJointElementSelectionProfileTreeItem))]
    private bool IsRuleSelected => IsTreeItemSelected && SelectedRule is not null;

    [MemberNotNullWhen(true, nameof(_specificJointElementSelectionProfileTreeItem))]
    private bool IsTreeItemSelected => _specificJointElementSelectionProfileTreeItem is not null;

    private JointElementSelectionRuleItem? SelectedRuleItem => (JointElementSelectionRuleItem?)SelectedRule?.RuleItem;

    private void AddRule()
    {
        if (!IsTreeItemSelected) return;

        var ruleItem = _itemsFactory.CreateSelectionRuleItem(_specificJointElementSelectionProfileTreeItem);
        // The new rule's view model is appended at the end of the visible list.
        CurrentSelectionRules.Add(_viewModelSelector(ruleItem));
    }

    private bool CanMoveSelectedRuleUp() =>
        IsRuleSelected && _specificJointElementSelectionProfileTreeItem.CanMoveUp(SelectedRuleItem);

    private bool CanMoveSelectedRuleDown() =>
        IsRuleSelected && _specificJointElementSelectionProfileTreeItem.CanMoveDown(SelectedRuleItem);

    private bool CanMoveSelectedRuleTo(object? newIndex) =>
        IsRuleSelected && newIndex is int index && _specificJointElementSelectionProfileTreeItem.CanMoveTo(SelectedRuleItem, index);

    private void MoveSelectedRuleUp()
    {
        if (!IsRuleSelected) return;
        _specificJointElementSelectionProfileTreeItem.MoveUp(SelectedRuleItem);
        // Observable collection is ordered so value will be same as selected rules index
        var selectedRuleIndex = CurrentSelectionRules.IndexOf(_viewModelSelector(SelectedRuleItem));
        // Moves one slot toward the front, for example from index 2 to index 1;
        // CanMoveSelectedRuleUp gates this through the command.
        CurrentSelectionRules.Move(selectedRuleIndex, selectedRuleIndex - 1);
    }

    private void MoveSelectedRuleDown()
    {
        if (!IsRuleSelected) return;
        _specificJointElementSelectionProfileTreeItem.MoveDown(SelectedRuleItem);
        // Observable collection is ordered so value will be same as selected rules index
        var selectedRuleIndex = CurrentSelectionRules.IndexOf(_viewModelSelector(SelectedRuleItem));
        // Moves one slot toward the end, for example from index 1 to index 2.
        CurrentSelectionRules.Move(selectedRuleIndex, selectedRuleIndex + 1);
    }

    private void DuplicateRule(JointElementSelectionRuleItem item)
    {
        if (!IsTreeItemSelected) return;

        var ruleItem = _itemsFactory.CreateSelectionRuleItemCopy(_specificJointElementSelectionProfileTreeItem, item);
        var selectedRuleIndex = CurrentSelectionRules.IndexOf(_viewModelSelector(item));
        // The copy is placed directly after its source; a source at index 0 puts the copy at index
        // 1.
        CurrentSelectionRules.Insert(selectedRuleIndex + 1, _viewModelSelector(ruleItem));
    }

    private void RemoveRule(JointElementSelectionRuleItem item)
    {
        if (!IsTreeItemSelected) return;
        // Clearing the selection first means SelectedRule never refers to a removed rule, and
        // listeners are told before the rule disappears.
        if (ReferenceEquals(SelectedRuleItem, item))
        {
            SelectedRule = null;
        }

        _specificJointElementSelectionProfileTreeItem.Remove(item);
        CurrentSelectionRules.Remove(_viewModelSelector(item));
    }

    private void MoveSelectedRuleTo(object? newIndex)
    {
        // The target index is passed unchanged to both the tree item and the collection; for
        // example, MoveTo with 3 ends with Move(current, 3).
        if (newIndex is not int index) return;
        if (!IsRuleSelected) return;

        _specificJointElementSelectionProfileTreeItem.MoveTo(SelectedRuleItem, index);
        // Observable collection is ordered so value will be same as selected rules index
        var selectedRuleIndex = CurrentSelectionRules.IndexOf(_viewModelSelector(SelectedRuleItem));
        CurrentSelectionRules.Move(selectedRuleIndex, index);
    }

    private void UpdateCurrentSelectionRules()
    {
        // The list is rebuilt from scratch in the tree item's order; with no specific item it ends
        // up empty.
        CurrentSelectionRules.Clear();
        CurrentSelectionRules.AddRange(
            _specificJointElementSelectionProfileTreeItem?.Items
              .Select(_viewModelSelector) ?? Enumerable.Empty<IJointElementSelectionRuleViewModel>());
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
