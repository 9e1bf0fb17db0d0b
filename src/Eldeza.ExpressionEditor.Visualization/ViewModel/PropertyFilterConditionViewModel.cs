/*
 * Wraps one property filter condition item so it can be shown, edited in a shared property grid
 * and picked for adding to an expression. The constructor gives the grid a description of the
 * item. Afterwards, reads of the condition and its text go back to the item's current state. Both
 * commands raise the same ConditionSelectedForAdding event, so subscribers cannot tell a double
 * click from an explicit select.
 */
using System;
using System.Windows.Input;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.ValueObjectsComparison;
using Eldeza.WPF.Controls;
using Microsoft.Expression.Interactivity.Core;

namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class PropertyFilterConditionViewModel : IPropertyFilterConditionViewModel, IDoubleClickCommandProvider
{
    private readonly IPropertyFilterConditionToStringConverter _conditionToStringConverter;
    private readonly PropertyFilterConditionItem _conditionItem;

    public PropertyFilterConditionViewModel(
        PropertyFilterConditionItem conditionItem,
        IConcurrentFilterConditionPropertyGridViewModel propertyGrid,
        ICustomObjectDescriptionsProvider<PropertyFilterConditionItem> descriptionsProvider,
        IPropertyFilterConditionToStringConverter conditionToStringConverter)
    {
        Guard.ThrowIf.Argument.IsNull(conditionToStringConverter);
        Guard.ThrowIf.Argument.IsNull(descriptionsProvider);
        Guard.ThrowIf.Argument.IsNull(conditionItem);
        Guard.ThrowIf.Argument.IsNull(propertyGrid);

        _conditionItem = conditionItem;
        PropertyGridViewModel = propertyGrid;
        _conditionToStringConverter = conditionToStringConverter;
        // Hands the grid the description that the provider returns for this item, so edits made in
        // the grid apply to this condition.
        PropertyGridViewModel.ObjectDescription = descriptionsProvider.GetOrAddObjectDescription(conditionItem);
        // PropertyId is copied once here, while ConditionId is read from the item on every access.
        PropertyId = conditionItem.PropertyId;
        SelectForAddingConditionCommand = new ActionCommand(() => ConditionSelectedForAdding?.Invoke(this, EventArgs.Empty));
        // The same action as the select command, so a double click is handled exactly like
        // selecting the condition for adding.
        DoubleClickCommand = new ActionCommand(() => ConditionSelectedForAdding?.Invoke(this, EventArgs.Empty));
    }

    public ExpressionConditionId ConditionId => _conditionItem.ConditionId;
    public DataValueFieldId PropertyId { get; }
    public IConcurrentFilterConditionPropertyGridViewModel PropertyGridViewModel { get; }

    /// <summary>
    /// Converts the item's current state on each call; nothing is cached in this class.
    /// </summary>
    public IFilterExpressionCondition GetCondition()
    {
        return _conditionItem.ToPropertyFilterCondition();
    }

    public string GetConditionStringRepresentation()
    {
        // A failed conversion yields an empty string, so callers cannot tell a failure from an
        // empty text.
        return _conditionToStringConverter.TryConvert(GetCondition(), out var result) ? result : string.Empty;
    }

    public ICommand SelectForAddingConditionCommand { get; }
    public ICommand DoubleClickCommand { get; }

    public event EventHandler? ConditionSelectedForAdding;
}
