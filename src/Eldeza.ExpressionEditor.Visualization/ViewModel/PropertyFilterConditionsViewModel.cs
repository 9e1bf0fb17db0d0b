/*
 * Manages the editable list of property-filter conditions for one property and reports condition
 * events to the expression view. Each condition has an item holding its data and a factory-created
 * view model, kept together in a map by condition id, while a second map holds each condition's
 * display string. The display-string map follows the Conditions collection through its change
 * event. It is also refreshed whenever an item raises a property change, and that refresh raises
 * ConditionChanged. Adding a condition only puts it in the list; it reaches the expression when
 * its view model asks to be added, which raises ConditionSelected, while removing the selected
 * condition raises ConditionRemoved before it is dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Prisarix.Extensions;
using Eldeza.Windows.Input;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TemplateConfigurationTreeView;
using Eldeza.ValueObjectsComparison;

namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class PropertyFilterConditionsViewModel : IPropertyFilterConditionsViewModel
{
    private readonly IAsyncLifetime _lifetime;
    private readonly IPropertyData _propertyData;
    private readonly ITemplateConfigurationTreeViewPropertyFilterItem _selectedTreeItem;
    private readonly IPropertyFilterConditionToStringConverter _conditionToStringConverter;
    private readonly IConcurrentValueObjectsComparatorsProvider _comparatorsProvider;
    private readonly IFactory<PropertyFilterConditionItem, IPropertyFilterConditionViewModel> _conditionViewModelFactory;
    /// <summary>
    /// Pairs an item with its view model, so one id lookup yields both.
    /// </summary>
    private readonly record struct Condition(PropertyFilterConditionItem Item, IPropertyFilterConditionViewModel ViewModel);
    private readonly Dictionary<ExpressionConditionId, Condition> _conditionsById;
    /// <summary>
    /// Display strings by id, exposed through ConditionsNames. Entries come from the view model's
    /// own representation when a condition is added, and from the converter when its item changes.
    /// </summary>
    private readonly Dictionary<ExpressionConditionId, string> _conditionsNames;
    


    public PropertyFilterConditionsViewModel(IAsyncLifetime lifetime,
        IPropertyData propertyData,
        IEnumerable<EditorPropertyFilterCondition> initialConditions,
        ITemplateConfigurationTreeViewPropertyFilterItem selectedTreeItem,
        IPropertyFilterConditionToStringConverter conditionToStringConverter,
        IConcurrentValueObjectsComparatorsProvider comparatorsProvider,
        IFactory<PropertyFilterConditionItem, IPropertyFilterConditionViewModel> conditionViewModelFactory)
    {
        Guard.ThrowIf.Argument.IsNull(selectedTreeItem);
        Guard.ThrowIf.Argument.IsNull(initialConditions);
        Guard.ThrowIf.Argument.IsNull(comparatorsProvider);
        Guard.ThrowIf.Argument.IsNull(propertyData);
        Guard.ThrowIf.Argument.IsNull(conditionToStringConverter);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(conditionViewModelFactory);
        _lifetime = lifetime;
        _propertyData = propertyData;
        _selectedTreeItem = selectedTreeItem;
        _conditionViewModelFactory = conditionViewModelFactory;
        _conditionToStringConverter = conditionToStringConverter;
        _comparatorsProvider = comparatorsProvider;
        _conditionsById = new();
        _conditionsNames = [];
        Conditions = [];
        // Subscribed before the initial conditions are added, so any Add notification raised for
        // them records their names.
        Conditions.CollectionChanged += (_, args) => UpdateConditionsNames(args);
        // Initial conditions with a repeated id reuse the already created view model, which is
        // added to Conditions only once rather than Add throwing on a duplicate
        // key.
        Conditions.AddRange(initialConditions.Select(GetOrCreateConditionViewModel).Distinct());
        AddConditionCommand = new RelayCommand(_ => true, _ => TryAddNewCondition());
        // Removing is enabled only while a condition is selected.
        RemoveConditionCommand = new RelayCommand(_ => SelectedCondition != null, _ => RemoveSelectedCondition());
    }

    public IReadOnlyDictionary<ExpressionConditionId, string> ConditionsNames => _conditionsNames;

    public event EventHandler<NamedEditorPropertyFilterCondition>? ConditionChanged;
    public event EventHandler<NamedEditorPropertyFilterCondition>? ConditionSelected;
    public event EventHandler<ExpressionConditionId>? ConditionRemoved;

    public ICommand AddConditionCommand { get; }
    public ICommand RemoveConditionCommand { get; }
    public ObservableCollection<IPropertyFilterConditionViewModel> Conditions { get; }


    public IPropertyFilterConditionViewModel? SelectedCondition { get; set; }

    private IPropertyFilterConditionViewModel GetOrCreateConditionViewModel(
        EditorPropertyFilterCondition filterCondition)
    {
        // Reusing the registered view model keeps the id map free of duplicates, since
        // CreateConditionViewModel registers with Add.
        return _conditionsById.TryGetValue(filterCondition.ConditionId, out var condition)
            ? condition.ViewModel
            : CreateConditionViewModel(filterCondition);
    }

    private PropertyFilterConditionItem CreateConditionItem(EditorPropertyFilterCondition filterCondition)
    {
        // The property id comes from this view model's property data rather than from the incoming
        // condition, and the formula value is tied to the selected tree item.
        return new PropertyFilterConditionItem(
            filterCondition.ConditionId,
            filterCondition.ReferenceValue.ReferenceValueType,
            filterCondition.ReferenceValue.ConstantValue,
            filterCondition.Operator,
            _propertyData.Id,
            _comparatorsProvider,
            new ReferenceValueFormulaOfTreeItem(filterCondition.ReferenceValue.FormulaValue, _selectedTreeItem))
        {
            RangeValidValues = new RangeValues(_propertyData.RangeValidValues, false)
        };
    }

    private void TryAddNewCondition()
    {
        // A new condition gets a fresh id, the Equal operator, an empty formula and a constant
        // reference value holding the value of a newly created field of the property's type.
        var vm = CreateConditionViewModel(new EditorPropertyFilterCondition(
            ExpressionConditionId.NewId(),
            _propertyData.Id,
            new ReferenceValue(ReferenceValueType.Constant,
                new TypedObject(_propertyData.Type.CreateField().GetValue(), _propertyData.Type.ValueType),
                ReferenceValueFormula.Empty),
            ComparisonOperator.Equal));
        // Adding to Conditions records the name through CollectionChanged; nothing is sent to the
        // expression yet.
        Conditions.Add(vm);
    }

    private void InsertCondition(IPropertyFilterConditionViewModel conditionToInsert)
    {
        // Thrown for a view model whose id is no longer in the map, for example one already taken
        // out by RemoveSelectedCondition.
        if (!_conditionsById.TryGetValue(conditionToInsert.ConditionId, out var condition))
        {
            throw new InvalidOperationException("Attempt to insert a condition that was not found");
        }
        
        var stringRepresentation = GetItemStringRepresentation(condition.Item);
        // The expression view builds a bracketed inline from the id, display string and error flag
        // sent here.
        ConditionSelected?.Invoke(this, new(condition.Item.ConditionId, stringRepresentation, IsConditionHasError(condition.Item)));
    }

    private IPropertyFilterConditionViewModel CreateConditionViewModel(EditorPropertyFilterCondition filterCondition)
    {
        var conditionItem = CreateConditionItem(filterCondition);
        // Any property change on the item, whichever property it is, refreshes the display string
        // and raises ConditionChanged.
        conditionItem.PropertyChanged += (_, _) => NotifyIfConditionItemChanged(conditionItem);
        var conditionViewModel = _conditionViewModelFactory.Create(_lifetime, conditionItem);
        conditionViewModel.ConditionSelectedForAdding += (sender, _) => OnConditionSelectedForAdding(sender);
        // Add throws if the id is already registered, so callers that may repeat an id go through
        // GetOrCreateConditionViewModel.
        _conditionsById.Add(
            conditionItem.ConditionId,
            new Condition(conditionItem, conditionViewModel));
        return conditionViewModel;
    }

    private void OnConditionSelectedForAdding(object? sender)
    {
        // Senders that are not condition view models are ignored.
        if (sender is not IPropertyFilterConditionViewModel conditionViewModel)
        {
            return;
        }
        
        InsertCondition(conditionViewModel);
    }

    private void RemoveSelectedCondition()
    {
        // CanExecute already checks this, but the method still returns quietly if it runs with
        // nothing selected.
        if (SelectedCondition is null)
        {
            return;
        }

        // ConditionRemoved is raised first, while the id is still registered, so listeners remove
        // the condition's inlines before the condition leaves the map and the list.
        ConditionRemoved?.Invoke(this, SelectedCondition.ConditionId);
        _conditionsById.Remove(SelectedCondition.ConditionId);
        // Removing from Conditions also deletes the display string through CollectionChanged.
        Conditions.Remove(SelectedCondition);
        SelectedCondition = null;
    }

    private void NotifyIfConditionItemChanged(PropertyFilterConditionItem item)
    {
        var stringRepresentation = GetItemStringRepresentation(item);
        // The indexer adds or overwrites, so a name is recorded even for an id that has no entry
        // yet.
        _conditionsNames[item.ConditionId] = stringRepresentation;
        ConditionChanged?.Invoke(this, new (item.ConditionId, stringRepresentation, IsConditionHasError(item)));
    }
    
    private string GetItemStringRepresentation(PropertyFilterConditionItem item)
    {
        if (!_conditionToStringConverter.TryConvert(item.ToPropertyFilterCondition(), out var stringRepresentation))
        {
            // When the converter cannot render the condition, the resource text is used instead,
            // so the display string is never left unset.
            stringRepresentation = Strings.ConditionNotFound;
        }
        
        return stringRepresentation;
    }
    
    private void UpdateConditionsNames(NotifyCollectionChangedEventArgs? conditionsChangedArgs)
    {
        if (conditionsChangedArgs is null) 
        {
            return;
        }

        // Only Add and Remove are handled; Replace, Move and Reset leave the names map unchanged.
        switch (conditionsChangedArgs.Action)
        {
            case NotifyCollectionChangedAction.Add when conditionsChangedArgs.NewItems is {} addedItems:
                foreach (var addedItem in addedItems)
                {
                    if (addedItem is IPropertyFilterConditionViewModel conditionViewModel) 
                    {
                        _conditionsNames[conditionViewModel.ConditionId] = conditionViewModel.GetConditionStringRepresentation();
                    }
                }

                break;
            case NotifyCollectionChangedAction.Remove when conditionsChangedArgs.OldItems is {} removedItems:
                foreach (var removedItem in removedItems)
                {
                    if (removedItem is IPropertyFilterConditionViewModel conditionViewModel) 
                    {
                        _ = _conditionsNames.Remove(conditionViewModel.ConditionId); 
                    }
                }

                break;
        }
    }

    private bool IsConditionHasError(PropertyFilterConditionItem conditionItem)
    {
        // The error state is judged on the converted condition, the same form the string converter
        // receives.
        return conditionItem.ToPropertyFilterCondition().HasError();
    }
}
