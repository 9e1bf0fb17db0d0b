/*
 * Holds the filter expression being edited and validates it on request. When the user edits, the
 * view calls ExpressionIsChanged, which clears the error and the valid flag and marks a check as
 * pending. SaveExpression rebuilds Expression from the editor substrings, matches each referenced
 * condition id to the current conditions, and records whether anything was unusable.
 * CheckExpressionCommand raises ExpressionChanged and then, if a check is pending, sets
 * IsExpressionValid and Error. The IDataErrorInfo indexer reports that single Error for every
 * column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEditor.Visualization.Resources;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.ComponentModel;

namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class PropertyFilterExpressionViewModel : IPropertyFilterExpressionViewModel, IDataErrorInfo, INotifyPropertyChanged
{
    private readonly IConcurrentFilterExpressionEvaluator<EditorPropertyFilterCondition, ExpressionConditionId> _evaluator;
    private readonly IEditorPropertyFilterSubstringSplitter _expressionSubstringSplitter;

    private bool _isExpressionValid;
    private bool _expressionContainsSubstringsWithError;
    /// <summary>
    /// Starts true so the first check after construction runs the validation.
    /// </summary>
    private bool _expressionIsChanged = true;
    private string _error = string.Empty;

    public string HelpText { get; } = Strings.LogicalExpressionEditingDescription;

    public PropertyFilterExpressionViewModel(
        EditorPropertyFilterExpression initialExpression,
        IPropertyFilterConditionsViewModel conditionsViewModel,
        IConcurrentFilterExpressionEvaluator<EditorPropertyFilterCondition, ExpressionConditionId> evaluator,
        IEditorPropertyFilterSubstringSplitter expressionSubstringSplitter)
    {
        Guard.ThrowIf.Argument.IsNull(expressionSubstringSplitter);
        Guard.ThrowIf.Argument.IsNull(conditionsViewModel);
        Guard.ThrowIf.Argument.IsNull(evaluator);
        Guard.ThrowIf.Argument.IsNull(initialExpression);

        Expression = initialExpression;
        _evaluator = evaluator;
        _expressionSubstringSplitter = expressionSubstringSplitter;
        ConditionsViewModel = conditionsViewModel;
        CheckExpressionCommand = new RelayCommand(_ => CanCheckExpression(), _ => CheckExpression());
    }

    public IPropertyFilterConditionsViewModel ConditionsViewModel { get; }
    public EditorPropertyFilterExpression Expression { get; private set; }
    public IEnumerable<IExpressionSubstring> ExpressionSubstrings => _expressionSubstringSplitter.ExpressionToSubstrings(Expression);

    public bool IsExpressionValid
    {
        get => _isExpressionValid;
        set
        {
            _isExpressionValid = value;
            OnPropertyChanged();
        }
    }

    public string Error
    {
        get => _error;
        private set
        {
            _error = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Every bound column gets the same whole-expression error, whatever its name.
    /// </summary>
    public string this[string columnName] => Error;

    public void ExpressionIsChanged()
    {
        _expressionIsChanged = true;

        // Error is only reassigned when it holds text, which avoids a redundant PropertyChanged;
        // IsExpressionValid is always reset and always notifies.
        if (!string.IsNullOrEmpty(Error))
        {
            Error = string.Empty;
        }

        IsExpressionValid = false;
    }

    public void SaveExpression(
        ConstantList<IEditorPropertyFilterExpressionSubstring> substrings,
        bool invalidSubstringsAreMet)
    {
        // The list is a struct; a default, uninitialized instance is rejected before any substring
        // is read.
        Guard.ThrowIf.Argument.IsStructNotInitialized(substrings.IsValid, nameof(substrings));

        var dependencies = BuildExpression(substrings);
        // ToDictionary throws if two conditions share a ConditionId, so the ids are expected to be
        // unique.
        var conditionsById = ConditionsViewModel.Conditions.ToDictionary(condition => condition.ConditionId);

        Expression = CreatePropertyFilterExpression(dependencies.FormatString, dependencies.ConditionIdentifiers, conditionsById, out var hasInvalidCondition);
        // The error flag joins three sources: the caller's report, ids with no matching condition
        // or with a condition that has errors, and substrings flagged HasError. It only takes
        // effect at the next CheckExpression.
        _expressionContainsSubstringsWithError = invalidSubstringsAreMet || hasInvalidCondition || substrings.Any(substring => substring.HasError);
    }

    public ICommand CheckExpressionCommand { get; }

    public event EventHandler? ExpressionChanged;
    public event PropertyChangedEventHandler? PropertyChanged;

    private bool CanCheckExpression()
    {
        return _expressionIsChanged;
    }

    private void CheckExpression()
    {
        // Subscribers get the event on every execution, even ones that then skip validation
        // because nothing changed.
        ExpressionChanged?.Invoke(this, EventArgs.Empty);

        if (!CanCheckExpression())
        {
            return;
        }

        // Cleared before validating, so repeated checks do nothing until ExpressionIsChanged marks
        // a new edit.
        _expressionIsChanged = false;

        // Unusable elements take precedence, and the evaluator is not consulted at all.
        if (_expressionContainsSubstringsWithError)
        {
            IsExpressionValid = false;
            Error = Strings.ExpressionContainsUnavailableElements;
            return;
        }

        // An empty format string, meaning no conditions are combined, counts as valid without
        // evaluation.
        if (string.IsNullOrEmpty(Expression.FormatString))
        {
            IsExpressionValid = true;
            return;
        }

        // On success Error is left as is; ExpressionIsChanged will already have cleared it before
        // the check became pending.
        IsExpressionValid = _evaluator.CanEvaluate(Expression);

        if (!IsExpressionValid)
        {
            Error = Strings.ExpressionIsInvalid;
        }
    }

    /// <summary>
    /// Produces one condition per referenced id, in the same order as the ids. Ids missing from the
    /// dictionary get a placeholder condition and set hasInvalidCondition. For example, ids [A, B]
    /// where B was removed give [A's condition, placeholder for B] with the flag true.
    /// </summary>
    private EditorPropertyFilterExpression CreatePropertyFilterExpression(
        string template,
        ConstantList<ExpressionConditionId> conditionIdentifiers,
        Dictionary<ExpressionConditionId, IPropertyFilterConditionViewModel> conditions,
        out bool hasInvalidCondition)
    {
        hasInvalidCondition = false;
        var builder = ConstantList.CreateBuilder<EditorPropertyFilterCondition>(conditionIdentifiers.Count);

        foreach (var conditionId in conditionIdentifiers)
        {
            if (!conditions.TryGetValue(conditionId, out var condition))
            {
                hasInvalidCondition = true;
                builder.Add(
                    new EditorPropertyFilterCondition(
                        conditionId,
                        DataValueFieldId.Empty,
                        new ReferenceValue(ReferenceValueType.Constant, new Eldeza.CommonValueObjects.TypedObject(0, typeof(int)), ReferenceValueFormula.Empty),
                        ComparisonOperator.Equal));
                continue;
            }

            var filterCondition = condition.GetCondition();
            // A condition with errors is still added; it only sets the flag.
            if (filterCondition.HasError())
            {
                hasInvalidCondition = true;
            }

            builder.Add(new EditorPropertyFilterCondition(conditionId, condition.PropertyId, filterCondition.ReferenceValue, filterCondition.Operator));
        }

        return new EditorPropertyFilterExpression(template, builder.MoveToConstant());
    }

    /// <summary>
    /// Each substring appends its own placeholder and reference to the builder in order. Build then
    /// returns the format string and the condition ids in that same order.
    /// </summary>
    private static PropertyFilterExpressionWithDependencies<ExpressionConditionId> BuildExpression(
        ConstantList<IEditorPropertyFilterExpressionSubstring> substrings)
    {
        var builder = new PropertyFilterExpressionReferenceBuilder<ExpressionConditionId>(false);

        foreach (var substring in substrings)
        {
            substring.AddReferenceAndPlaceholder(builder);
        }

        return builder.Build();
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
