/*
 * Edits a formula that yields a reference value for a property of a given type. Properties and
 * functions are not inserted here. Instead, PropertyAdded and FunctionAdded hand an identifier or
 * text to the view, which later reports edits through FormulaIsChanged and SaveFormula.
 * CheckFormulaCommand validates CurrentFormula in steps: erroneous substrings, an empty formula,
 * properties missing from the family facade data fetched in the constructor, then compilation
 * against the edited property type. It also opens a non-modal functions window, and only while
 * none is already open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Eldeza.ExpressionEditor.Visualization.Resources;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.CommonValueObjects;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.CustomFunctions.UI;
using Eldeza.ExpressionEvaluator;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.FamiliesExplorer.TreeItems;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.ComponentModel;

namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ReferenceValueFormulaViewModel : IReferenceValueFormulaViewModel, IDataErrorInfo, INotifyPropertyChanged
{
    private readonly ILifetime _lifetime;
    /// <summary>
    /// The type the formula must compile to, taken from the initial data.
    /// </summary>
    private readonly Type _editedPropertyType;
    private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
    private readonly INonModalWindowService _nonModalWindowService;
    private readonly IConcurrentFunctionsViewModel _functionsViewModel;
    private readonly IConcurrentReferenceValueFormulaRepresentationConverter _formulaConverter;
    private readonly IFactory<Func<IEnumerable<IFamilyFacadeData>>, IFamilyPropertyIdentifiersHierarchyEditor> _propertyIdentifiersHierarchyEditorFactory;
    /// <summary>
    /// Resolved once so the compile error message can name the target type.
    /// </summary>
    private readonly string _localizedTargetTypeName;
    /// <summary>
    /// Fetched once in the constructor and shared by the family selector, the hierarchy editor,
    /// substring splitting and validation.
    /// </summary>
    private readonly IActualFamilyFacadesData _actualFamilyFacadesData;

    private bool _isFormulaValid;
    private bool _formulaContainsSubstringsWithError;
    /// <summary>
    /// Non-null while the functions window is open; ShowFunctionsListCommand is enabled only when
    /// it is null.
    /// </summary>
    private Window? _functionsWindow;
    /// <summary>
    /// Starts true so the first check runs the validation.
    /// </summary>
    private bool _formulaIsChanged = true;
    private string _error = string.Empty;

    public ReferenceValueFormulaViewModel(
        ILifetime lifetime,
        ReferenceValueFormulaViewModelInitialData initialData,
        ISelectGuaranteedOrAnyFamilyViewModelFactory selectFamilyViewModelFactory,
        INonModalWindowService nonModalWindowService,
        IConcurrentExpressionEvaluator expressionEvaluator,
        IConcurrentFunctionsViewModel functionsViewModel,
        IConcurrentReferenceValueFormulaRepresentationConverter formulaConverter,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema,
        IFactory<Func<IEnumerable<IFamilyFacadeData>>, IFamilyPropertyIdentifiersHierarchyEditor> propertyIdentifiersHierarchyEditorFactory,
        IConcurrentActualFamilyFacadesDataProvider actualFamilyFacadesDataProvider)
    {
        Guard.ThrowIf.Argument.IsNull(actualFamilyFacadesDataProvider);
        Guard.ThrowIf.Argument.IsNull(initialData);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(propertyIdentifiersHierarchyEditorFactory);
        Guard.ThrowIf.Argument.IsNull(selectFamilyViewModelFactory);
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        Guard.ThrowIf.Argument.IsNull(formulaConverter);
        Guard.ThrowIf.Argument.IsNull(functionsViewModel);
        Guard.ThrowIf.Argument.IsNull(nonModalWindowService);
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator);

        CurrentFormula = initialData.InitialFormula;
        _editedPropertyType = initialData.PropertyType;
        _lifetime = lifetime;
        _expressionEvaluator = expressionEvaluator;
        _nonModalWindowService = nonModalWindowService;
        _functionsViewModel = functionsViewModel;
        _formulaConverter = formulaConverter;
        _propertyIdentifiersHierarchyEditorFactory = propertyIdentifiersHierarchyEditorFactory;
        _localizedTargetTypeName = typeDefinitionSchema.GetTypeDefinition(_editedPropertyType).LocalizedName;
        _actualFamilyFacadesData = actualFamilyFacadesDataProvider.GetActualFamilyFacadesData();

        // The family list lambda reads the snapshot's Values whenever it is called. The command
        // adds the selected property at the Self location, and the two method groups route the
        // selector's other kinds of addition.
        SelectGuaranteedOrAnyFamilyViewModel = selectFamilyViewModelFactory.Create(
            () => _actualFamilyFacadesData.Values,
            initialData.FamilyFilter,
            new DelegateCommand(_ => AddPropertyToMask(FamilyLocationInHierarchy.Self)),
            AddPropertyToMask,
            AddNestedPropertyToMask);

        CheckFormulaCommand = new RelayCommand(_ => CanCheckFormula(), _ => CheckFormula());
        ShowFunctionsListCommand = new RelayCommand(_ => _functionsWindow is null, _ => ShowFunctionsList());
    }

    public ISelectGuaranteedOrAnyFamilyViewModel SelectGuaranteedOrAnyFamilyViewModel { get; }
    public ReferenceValueFormula CurrentFormula { get; private set; }
    /// <summary>
    /// Split again from CurrentFormula on every read.
    /// </summary>
    public IEnumerable<IReferenceValueFormulaSubstring> FormulaSubstrings => _formulaConverter.SplitToSubstrings(CurrentFormula, _actualFamilyFacadesData);

    public bool IsFormulaValid
    {
        get => _isFormulaValid;
        set
        {
            _isFormulaValid = value;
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

    public string this[string columnName] => Error;

    public void FormulaIsChanged()
    {
        _formulaIsChanged = true;

        if (!string.IsNullOrEmpty(Error))
        {
            Error = string.Empty;
        }

        IsFormulaValid = false;
    }

    /// <summary>
    /// Only error-free property substrings can be edited; other substrings return without effect. A
    /// confirmed edit is raised through PropertyAdded as a full nested property, so the view
    /// receives a new identifier and the substring itself is not changed here.
    /// </summary>
    public void EditProperty(ReferenceValueFormulaInline inline, Window parent)
    {
        Guard.ThrowIf.Argument.IsNull(inline);

        var substring = inline.Substring;
        if (substring.HasError || substring is not ReferenceValueFormulaPropertySubstring propertySubstring)
        {
            return;
        }

        // The child lifetime is disposed when the method returns, after the editor call has
        // finished.
        using var childLifetime = _lifetime.CreateLifetime();
        var editor = _propertyIdentifiersHierarchyEditorFactory.Create(childLifetime, () => _actualFamilyFacadesData.Values);

        if (editor.TryAskUserToEditHierarchy(propertySubstring.FieldId.IdentifiersHierarchy, out var propertiesChain, parent))
        {
            AddNestedPropertyToMask(propertiesChain);
        }
    }

    public void SaveFormula(ConstantList<IReferenceValueFormulaSubstring> formulaSubstrings, bool invalidSubstringsAreMet)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(formulaSubstrings.IsValid, nameof(formulaSubstrings));

        // True when the caller reports invalid substrings or any substring has HasError;
        // CheckFormula reports this before anything else.
        _formulaContainsSubstringsWithError = invalidSubstringsAreMet || formulaSubstrings.Any(substring => substring.HasError);
        CurrentFormula = _formulaConverter.BuildFormula(formulaSubstrings);
    }

    public ICommand CheckFormulaCommand { get; }
    public ICommand ShowFunctionsListCommand { get; }

    public event EventHandler<NamedNestedFamilyFieldIdentifier>? PropertyAdded;
    public event EventHandler<string>? FunctionAdded;
    public event EventHandler? FormulaChanged;
    public event PropertyChangedEventHandler? PropertyChanged;

    private bool CanCheckFormula()
    {
        return _formulaIsChanged;
    }

    private void CheckFormula()
    {
        // Raised on every execution, before the pending-change test decides whether to validate.
        FormulaChanged?.Invoke(this, EventArgs.Empty);

        if (!CanCheckFormula())
        {
            return;
        }

        _formulaIsChanged = false;

        var error = TryGetFormulaError();
        IsFormulaValid = !error.HasValue;
        // Unlike the filter expression model, Error is set on success too, to an empty string.
        Error = error.ValueOrDefault(string.Empty);
    }

    /// <summary>
    /// Runs the checks in order and returns the message of the first one that fails, or None when
    /// the formula passes. An empty or whitespace formula is an error here.
    /// </summary>
    private Optional<string> TryGetFormulaError()
    {
        if (_formulaContainsSubstringsWithError)
        {
            return Strings.FormulaContainsUnavailableElements;
        }

        if (string.IsNullOrWhiteSpace(CurrentFormula.Formula))
        {
            return Strings.FormulaIsEmpty;
        }

        // Builds one parameter per property identifier, in formula order, with no value. Each has
        // the property's value type and range of valid values.
        var builder = new ExpressionParameters.Builder(CurrentFormula.PropertyIdentifiers.Count);
        foreach (var nestedPropertyIdentifier in CurrentFormula.PropertyIdentifiers)
        {
            // Only the last link of each hierarchy decides the parameter. For a chain [Outer.Prop,
            // Inner.Leaf], Leaf's data is looked up.
            var facadeFieldId = nestedPropertyIdentifier.IdentifiersHierarchy.Last();
            if (!_actualFamilyFacadesData.TryGetPropertyData(facadeFieldId.FacadeId, facadeFieldId.FieldId, out var propertyData))
            {
                // A property absent from the snapshot makes the whole formula unavailable, the
                // same as an erroneous substring.
                return Strings.FormulaContainsUnavailableElements;
            }

            builder.Add(Optional<object>.None, propertyData.Type.ValueType, new RangeValues(propertyData.RangeValidValues, false));
        }

        // Compiles against the edited property type; a failure message names that type's localized
        // name.
        if (!_expressionEvaluator.TryCompile(CurrentFormula.Formula, new ExpressionEvaluationContext(builder.MoveToExpressionParameters(), null), _editedPropertyType))
        {
            return Strings.FormulaIsNotCompiled(_localizedTargetTypeName);
        }

        return Optional<string>.None;
    }

    private void ShowFunctionsList()
    {
        _functionsWindow = new FunctionsWindow(_functionsViewModel, AddFunctionToMask);
        // Clearing the field on close re-enables ShowFunctionsListCommand.
        _functionsWindow.Closed += (_, _) => _functionsWindow = null;
        _nonModalWindowService.ShowOnOwner(_functionsWindow);
    }

    private void AddFunctionToMask(string functionName)
    {
        // Appends empty parentheses, so "Max" becomes "Max()".
        var functionNameEntry = functionName + "()";
        FunctionAdded?.Invoke(this, functionNameEntry);
    }

    private void AddPropertyToMask(FamilyLocationInHierarchy familyLocation)
    {
        // Nothing is raised unless the selected tree item is a property; the identifier uses that
        // property's parent family.
        if (SelectGuaranteedOrAnyFamilyViewModel.SelectedItem is FamilyPropertyTreeItem propertyTreeItem)
        {
            PropertyAdded?.Invoke(this, GetPropertyIdentifier(propertyTreeItem.ParentFamilyTreeItem.FamilyData, propertyTreeItem.PropertyData, familyLocation));
        }
    }

    private void AddNestedPropertyToMask(ConstantList<PropertyInHierarchyData> propertiesChain)
    {
        PropertyAdded?.Invoke(this, GetFullNestedPropertyIdentifier(propertiesChain));
    }

    /// <summary>
    /// Builds a one-level hierarchy for a property picked directly in a family.
    /// </summary>
    private NamedNestedFamilyFieldIdentifier GetPropertyIdentifier(IFamilyFacadeData familyData, IPropertyData propertyData, FamilyLocationInHierarchy familyLocation)
    {
        return new NamedNestedFamilyFieldIdentifier(
            PropertyNameProvider.GetPropertyAtomicName(familyData, propertyData, familyLocation),
            new NestedFamilyFieldIdInHierarchy(ConstantList.Create(
                new FamilyFieldIdInHierarchy(familyData.FacadeId, propertyData.Id, familyLocation))));
    }

    private NamedNestedFamilyFieldIdentifier GetFullNestedPropertyIdentifier(ConstantList<PropertyInHierarchyData> topToBottomProperties)
    {
        // An empty chain fails the precondition before any name or id is built.
        Guard.ThrowIf.Precondition.Failed(!topToBottomProperties.IsEmpty, "topToBottomFamilies.IsEmpty");

        var name = PropertyNameProvider.GetAtomicNestedPropertyName(topToBottomProperties);
        var id = GetFullNestedPropertyId(topToBottomProperties);

        return new NamedNestedFamilyFieldIdentifier(name, id);
    }

    /// <summary>
    /// Maps each level in the same top-to-bottom order, combining location and level. A two-level
    /// chain gives two entries, with the top level first.
    /// </summary>
    private static NestedFamilyFieldIdInHierarchy GetFullNestedPropertyId(ConstantList<PropertyInHierarchyData> topToBottomProperties)
    {
        return new NestedFamilyFieldIdInHierarchy(topToBottomProperties.ToConstantList(static data => new FamilyFieldIdInHierarchy(
            data.FamilyData.FacadeId,
            data.PropertyData.Id,
            new FamilyLocationInHierarchy(data.FamilyLocation, data.FamilyLocationLevel))));
    }

    public void CloseFunctionsWindow()
    {
        // Closing raises the window's Closed event, whose handler clears _functionsWindow.
        _functionsWindow?.Close();
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
