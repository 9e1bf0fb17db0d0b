/*
 * Edits one formula property: an expression string plus an ordered list of dependency properties
 * that the expression cites as {n} placeholders, n being the list position. The Dependencies list
 * is mirrored by _dependencyIndices, a map from family to property id to position. Adding the
 * first dependency of a family also creates a monitoring client whose change events refresh that
 * family's entries on the UI dispatcher. Any edit to the expression or the list clears the checked
 * state, so CheckFormula must compile again before IDataErrorInfo reports a result. SetDependency
 * sends the expression and the dependency ids in list order as one command.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Eldeza.Container;
using Eldeza.Core;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.CustomFunctions.UI;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.ExpressionEvaluator;
using Eldeza.Functional;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui;
using Eldeza.PropertyPage.FormulaEditing.Resources;
using Eldeza.PropertyPage.FormulaEditing.ProductStructureTree;
using Eldeza.ProductSelectionSet;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.PropertyPage.FormulaEditing.ViewModels;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFormulaFieldSettingViewModel :
    ConcurrentDependencySettingViewModel,
    IConcurrentFormulaFieldSettingViewModel,
    IDataErrorInfo
{
    /// <summary>
    /// Pulls the caret back one character after "name()" is inserted: inserting "SUM()" at 3 gives
    /// 3 + 5 - 1 = 7, between the brackets.
    /// </summary>
    private const int InsideBracketsShift = -1;

    private readonly FamilyId _ownerFamilyId;
    private readonly IPropertyDescriptionData _formulaProperty;
    private readonly IAsyncLifetime _ownLifetime;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
    private readonly IConcurrentFunctionsViewModel _functionsViewModel;
    private readonly IConcurrentUIDispatcherManager _dispatcherManager;
    private readonly INonModalWindowService _nonModalWindowService;
    private readonly IFactory<IConcurrentSelectedObjectsClient> _selectedObjectsClientFactory;
    /// <summary>
    /// Must agree with Dependencies at all times: each stored index is that entry's position in the
    /// list. A family key also marks that a monitoring client was already created for it.
    /// </summary>
    private readonly Dictionary<FamilyId, Dictionary<DataValueFieldId /* propertyId */, int /* index */>> _dependencyIndices = new();

    private string? _expression;
    private bool _isFormulaValid;
    /// <summary>
    /// False after every edit; while false, no error is shown and CheckFormula is allowed again.
    /// </summary>
    private bool _isFormulaChecked;
    private int _selectionStart;
    private int _selectionLength;
    private bool _isExpressionFocused;
    private PropertyDescriptionDataViewModel? _selectedDependency;
    /// <summary>
    /// Non-null while the functions window is open; this disables ShowFunctionsListCommand until
    /// its Closed handler clears the field.
    /// </summary>
    private Window? _functionsWindow;

    public ConcurrentFormulaFieldSettingViewModel(
        IAsyncLifetime ownLifetime,
        IFactory<IConcurrentSelectedObjectsClient> selectedObjectsClientFactory,
        IDataCacheEntry<IProductData> product,
        SingleFamilyProperty property,
        IConcurrentProductStructureTreeSelector productStructureTreeSelector,
        IConcurrentSelectedObjectsClient selectedObjectsClient,
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentExpressionEvaluator expressionEvaluator,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema,
        IConcurrentFunctionsViewModel functionsViewModel,
        IConcurrentUIDispatcherManager dispatcherManager,
        INonModalWindowService nonModalWindowService)
        : base(ownLifetime, product, property.PropertyDescription, productStructureTreeSelector, selectedObjectsClient, typeDefinitionSchema, dispatcherManager)
    {
        Guard.ThrowIf.Argument.IsNull(nonModalWindowService);
        Guard.ThrowIf.Argument.IsNull(functionsViewModel);
        Guard.ThrowIf.Argument.IsNull(dispatcherManager);
        Guard.ThrowIf.Argument.IsNull(selectedObjectsClientFactory);
        Guard.ThrowIf.Argument.IsNull(ownLifetime);
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(productStructureTreeSelector);
        Guard.ThrowIf.Argument.IsNull(selectedObjectsClient);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Guard.ThrowIf.Argument.IsNull(expressionEvaluator);
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);

        _formulaProperty = property.PropertyDescription;
        _ownerFamilyId = property.OwnerFamilyId;
        _ownLifetime = ownLifetime;
        _selectedObjectsClientFactory = selectedObjectsClientFactory;
        _commandsClient = commandsClient;
        _expressionEvaluator = expressionEvaluator;
        _functionsViewModel = functionsViewModel;
        _dispatcherManager = dispatcherManager;
        _nonModalWindowService = nonModalWindowService;

        // Loads the saved formula with its direct dependencies in stored order, so each list
        // position matches its {n} placeholder. Wait() blocks on each add, so the constructor
        // returns only after every family's monitoring is set up.
        if (_formulaProperty.EvaluationDependencies is not null)
        {
            Expression = _formulaProperty.EvaluationDependencies.Expression;
            var evaluationDependencies = _formulaProperty.EvaluationDependencies.ActualDependencies.GetDirectDependenciesOrEmpty(allowConvertedFromIndirect: true);
            foreach (var instanceId in evaluationDependencies)
            {
                AddDependencyToCollectionAsync(new(instanceId)).Wait();
            }
        }

        AddDependencyCommand = new AsyncRelayCommand(_ => CanAddDependency(), _ => AddDependencyAsync());
        RemoveDependencyCommand = new RelayCommand(_ => CanRemoveDependency(), _ => RemoveDependency());
        CheckFormulaCommand = new RelayCommand(_ => CanCheckFormula(), _ => CheckFormula());
        ClearDependencyCommand = new DelegateCommand(_ => SelectedDependency = null);
        ClearPropertyCommand = new DelegateCommand(_ => SelectedProperty = null);
        ShowFunctionsListCommand = new RelayCommand(_ => _functionsWindow is null, _ => ShowFunctionsList());
    }

    public ObservableCollection<PropertyDescriptionDataViewModel> Dependencies { get; } = new();
    /// <summary>
    /// Any undefined entry blocks CheckFormula.
    /// </summary>
    private bool HasUndefinedDependencies => Dependencies.Any(d => d.IsUndefined);

    public int SelectionStart
    {
        get => _selectionStart;
        set
        {
            _selectionStart = value;
            OnPropertyChanged();
        }
    }

    public int SelectionLength
    {
        get => _selectionLength;
        set
        {
            _selectionLength = value;
            OnPropertyChanged();
        }
    }

    public bool IsExpressionFocused
    {
        get => _isExpressionFocused;
        set
        {
            _isExpressionFocused = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Every change drops the earlier check result, so the error indexer falls silent and checking
    /// becomes possible again.
    /// </summary>
    [Localizable(false)]
    public string? Expression
    {
        get => _expression;
        set
        {
            _expression = value;
            IsFormulaValid = false;
            _isFormulaChecked = false;
            OnPropertyChanged();
        }
    }

    public bool IsFormulaValid
    {
        get => _isFormulaValid;
        set
        {
            _isFormulaValid = value;
            OnPropertyChanged();
        }
    }

    public PropertyDescriptionDataViewModel? SelectedDependency
    {
        get => _selectedDependency;
        set
        {
            _selectedDependency = value;
            OnPropertyChanged();
        }
    }

    public ICommand AddDependencyCommand { get; }

    public ICommand RemoveDependencyCommand { get; }

    public ICommand ClearDependencyCommand { get; }

    public ICommand ClearPropertyCommand { get; }

    public ICommand CheckFormulaCommand { get; }

    public ICommand ShowFunctionsListCommand { get; }

    /// <summary>
    /// Inserts "{n}" for the selected dependency, e.g. the third list entry gives "{2}". Does
    /// nothing when the selection is not in the list.
    /// </summary>
    public void AddDependencyToExpression(bool expressionWasFocused)
    {
        var index = Dependencies.IndexOf(SelectedDependency);
        if (index < 0)
        {
            return;
        }

        var dependencyIndex = index.ToString();
        var formattedDependencyIndex = "{" + dependencyIndex + "}";

        AddToExpression(formattedDependencyIndex, expressionWasFocused);
    }

    internal void AddFunctionToExpression(string functionName)
    {
        Guard.ThrowIf.Argument.IsNull(functionName);

        // adding brackets for function calling
        var formattedFunctionCall = functionName + "()";

        // the caret (cursor) should be moved inside the brackets after adding the function name
        AddToExpression(formattedFunctionCall, IsExpressionFocused, InsideBracketsShift);
    }

    /// <summary>
    /// When the editor is not focused, the selection is collapsed to the end, so the text is
    /// appended; otherwise it replaces the selected text. With "a+b", start 2, length 1 and
    /// placeholder "{0}", the result is "a+{0}" with the caret at 2 + 3 = 5. A null expression
    /// gives just the placeholder, since the null slices concatenate as empty.
    /// </summary>
    private void AddToExpression(string placeholder, bool isExpressionFocused, int shift = 0)
    {
        if (!isExpressionFocused)
        {
            SelectionStart = Expression?.Length ?? 0;
            SelectionLength = 0;
        }

        var textBeforeSelectionStart = Expression?[..SelectionStart];
        var textAfterSelectionEnd = Expression?[(SelectionStart + SelectionLength)..];

        // Computed from the old SelectionStart, before the assignments below change it.
        var shiftedIndex = SelectionStart + placeholder.Length + shift;
        Expression = textBeforeSelectionStart + placeholder + textAfterSelectionEnd;
        IsExpressionFocused = true;

        SelectionStart = shiftedIndex;
        SelectionLength = 0;
    }

    /// <summary>
    /// Runs on the UI dispatcher when a monitored family's data changes. Entries whose property is
    /// still in the family get a fresh view model with its current description; entries whose
    /// property is gone get one built from the field id alone. Positions never change, so
    /// placeholders stay valid.
    /// </summary>
    private void UpdateDependencies(FamilyId id, IFamilyDescriptionData familyDescriptionData)
    {
        if (!_dependencyIndices.TryGetValue(id, out var indices))
        {
            // this family is not in selected objects data currently
            return;
        }

        var notAllProps = new HashSet<DataValueFieldId>();

        // known props
        foreach (var prop in familyDescriptionData.Properties)
        {
            if (indices.TryGetValue(prop.PropertyId, out var index))
            {
                notAllProps.Add(prop.PropertyId);
                // Replacing through the indexer keeps the entry at the same index that the map
                // records.
                Dependencies[index] = new PropertyDescriptionDataViewModel(id, prop, GetLocalizedTypeName(prop));
            }
        }

        // unknown props
        foreach (var (propertyId, index) in indices)
        {
            if (!notAllProps.Contains(propertyId))
            {
                var viewModel = Dependencies[index];
                Dependencies[index] = new PropertyDescriptionDataViewModel(viewModel.FieldId);
            }
        }
    }

    protected override bool CanSetDependency() => true;

    /// <summary>
    /// Sends nothing when there is no expression; the check state is not consulted. Ids go in list
    /// order so the nth id matches {n}.
    /// </summary>
    protected override void SetDependency()
    {
        if (Expression is null)
        {
            return;
        }

        var dependencyIds = Dependencies
            .Select(p => p.FieldId)
            .ToConstantList();

        var ownerId = new InstanceFieldId(_ownerFamilyId, _formulaProperty.PropertyId);
        var command = new SetFormulaPropertyCommand(ownerId, dependencyIds, Expression);

        _commandsClient.SendCommand(command);
    }

    /// <summary>
    /// Hides the formula's own property, so it can't become its own dependency, and properties
    /// already in the list. That also keeps Dictionary.Add in AddDependencyToCollectionAsync from
    /// meeting a duplicate key.
    /// </summary>
    protected override bool Filter(FamilyId ownerFamilyId, IPropertyDescriptionData propertyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription);

        if (FieldIdEquals(ownerFamilyId, propertyDescription.PropertyId))
        {
            return false;
        }

        if (Dependencies.Any(p => p.FieldId.Equals(new InstanceFieldId(ownerFamilyId, propertyDescription.PropertyId))))
        {
            return false;
        }

        return true;
    }

    private bool FieldIdEquals(FamilyId ownerFamilyId, DataValueFieldId propertyId)
    {
        return propertyId.Equals(_formulaProperty.PropertyId)
            && ownerFamilyId.Equals(_ownerFamilyId);
    }

    private bool CanAddDependency() => SelectedProperty is not null;

    /// <summary>
    /// ConfigureAwait(true) resumes on the captured context, so the property setters and
    /// UpdateProperties below run there.
    /// </summary>
    private async Task AddDependencyAsync()
    {
        if (SelectedProperty is null)
        {
            return;
        }

        await AddDependencyToCollectionAsync(SelectedProperty).ConfigureAwait(true);
        SelectedProperty = null;
        _isFormulaChecked = false;
        IsFormulaValid = false;

        UpdateProperties();
    }

    private async Task AddDependencyToCollectionAsync(PropertyDescriptionDataViewModel propertyViewModel)
    {
        // Read before Add, so it equals the new item's position.
        var newIndex = Dependencies.Count;

        Dependencies.Add(propertyViewModel);

        var id = propertyViewModel.FieldId;
        // The family map is registered before the first await, so the index is stored on the caller's thread.
        var monitorTask = GetOrCreateFamilyIndicesMapAsync(id.FamilyId);
        // Dictionary.Add throws if this property of the family is already listed.
        _dependencyIndices[id.FamilyId].Add(id.DataFieldId, newIndex);

        await monitorTask.ConfigureAwait(false);
    }

    private bool CanRemoveDependency() => SelectedDependency is not null;

    /// <summary>
    /// Removes the entry and shifts later indices down: with entries at 0, 1, 2, removing 1 turns
    /// the stored 2 into 1. The expression text itself is not edited here. The family map stays
    /// even when empty, and so does its monitoring client.
    /// </summary>
    private void RemoveDependency()
    {
        if (SelectedDependency is null)
        {
            return;
        }

        var id = SelectedDependency.FieldId;
        // Throws if the map and the list have drifted apart.
        if (!_dependencyIndices[id.FamilyId].Remove(id.DataFieldId, out var index))
        {
            throw new InvalidOperationException("Selected dependency is not present in indices map");
        }

        Dependencies.RemoveAt(index);

        foreach (var fieldIndexMap in _dependencyIndices.Values)
        {
            foreach (var (propertyId, value) in fieldIndexMap)
            {
                // ok while dependencies collection have no holes
                Guard.ThrowIf.Invariant.Failed(value != index, "value != index");

                if (value > index)
                {
                    // replace indices of all elements after removed
                    fieldIndexMap[propertyId] = value - 1;
                }
            }
        }

        SelectedDependency = null;
        IsFormulaValid = false;
        _isFormulaChecked = false;

        UpdateProperties();
    }

    /// <summary>
    /// Needs an unchecked, non-blank expression and no undefined dependencies.
    /// </summary>
    private bool CanCheckFormula() => !_isFormulaChecked && !string.IsNullOrWhiteSpace(Expression) && !HasUndefinedDependencies;

    /// <summary>
    /// Compiles against the dependencies' values and types, targeting the formula property's value
    /// type. Raising the Expression change makes WPF re-query the IDataErrorInfo indexer, so the
    /// error appears or clears.
    /// </summary>
    private void CheckFormula()
    {
        if (!CanCheckFormula())
        {
            return;
        }

        if (Expression is not null)
        {
            var dependenciesParams = GetExpressionParameters();

            IsFormulaValid = _expressionEvaluator.TryCompile(
            Expression,
            new ExpressionEvaluationContext(dependenciesParams, null),
            _formulaProperty.ValueType);

            _isFormulaChecked = true;
            OnPropertyChanged(nameof(Expression));
        }
    }

    /// <summary>
    /// Adds parameters in list order, so parameter i answers placeholder {i}.
    /// </summary>
    private ExpressionParameters GetExpressionParameters()
    {
        var builder = new ExpressionParameters.Builder(Dependencies.Count);
        for (var index = 0; index < Dependencies.Count; index++)
        {
            var propertyVM = Dependencies[index];
            builder.Add(propertyVM.Value, propertyVM.ValueType);
        }

        var dependenciesParams = builder.MoveToExpressionParameters();
        return dependenciesParams;
    }

    /// <summary>
    /// The window inserts picked functions through AddFunctionToExpression.
    /// </summary>
    private void ShowFunctionsList()
    {
        _functionsWindow = new FunctionsWindow(_functionsViewModel, AddFunctionToExpression);
        _functionsWindow.Closed += (_, _) => _functionsWindow = null;
        _nonModalWindowService.ShowOnOwner(_functionsWindow);
    }

    /// <summary>
    /// A known family returns its existing map with no new client. Otherwise a client tied to this
    /// view model's lifetime is created, told which family to monitor and subscribed to changes.
    /// Handlers hop to the UI dispatcher because UpdateDependencies mutates the bound
    /// ObservableCollection.
    /// </summary>
    private async Task<Dictionary<DataValueFieldId, int>> GetOrCreateFamilyIndicesMapAsync(FamilyId familyId)
    {
        if (_dependencyIndices.TryGetValue(familyId, out var existing))
        {
            return existing;
        }

        var map = new Dictionary<DataValueFieldId, int>();
        // The map is registered before the await, so callers on this thread see it at once and
        // only one client is created per family.
        _dependencyIndices.TryAdd(familyId, map);

        var client = _selectedObjectsClientFactory.Create(_ownLifetime);

        await client.SetObjectToMonitorAsync(familyId.AsUntyped()).ConfigureAwait(false);

        client.SelectedObjectsDataChanged.Add((_, data) =>
        {
            if (TryGetSingleFamily(data, out var family))
            {
                return _dispatcherManager.InvokeAsync(() => UpdateDependencies(familyId, family));
            }
            return Task.CompletedTask;
        });

        return map;
    }

    /// <summary>
    /// Null data gives false. Single() throws unless there is exactly one family.
    /// </summary>
    private static bool TryGetSingleFamily(SelectedObjectsDescriptionData? data, [MaybeNullWhen(false)] out IFamilyDescriptionData familyData)
    {
        if (data is not null && data.Families.Single().TryGetData(out familyData))
        {
            return true;
        }
        familyData = null;
        return false;
    }

    [Conditional("DEBUG")]
    private static void AssertPropertyHasSameId(PropertyDescriptionDataViewModel property, FamilyId id, DataValueFieldId propertyId)
    {
        var propertyFieldId = property.FieldId;
        if (id != propertyFieldId.FamilyId ||
            propertyId != propertyFieldId.DataFieldId)
        {
            throw new InvalidOperationException("Indices are invalid");
        }
    }

    /// <summary>
    /// No object-level error is ever reported; errors come only through the indexer.
    /// </summary>
    public string Error => string.Empty;

    /// <summary>
    /// Reports an error only for Expression, and only after a check has run and failed.
    /// </summary>
    public string this[string propertyName]
    {
        get
        {
            var error = string.Empty;

            if (propertyName is not nameof(Expression))
            {
                return error;
            }
            if (_isFormulaChecked && !IsFormulaValid)
            {
                error = Strings.InvalidFormula;
            }
            return error;
        }
    }

    /// <summary>
    /// Does nothing when no window is open; closing fires Closed, which clears the field.
    /// </summary>
    public void CloseFunctionsWindow()
    {
        _functionsWindow?.Close();
    }
}
