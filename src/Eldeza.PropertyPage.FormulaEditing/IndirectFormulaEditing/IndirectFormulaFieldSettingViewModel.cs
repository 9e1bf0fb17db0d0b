/*
 * Backs the editor of an indirect formula, which is an expression text plus an ordered list of
 * indirect field identifiers. It validates the starting dependencies and then keeps the current
 * formula in CurrentFormulaEvaluationDependencies. Properties picked in the family selector or in
 * the hierarchy editor, and functions picked in a non-modal functions window, are not inserted
 * here; they are raised as PropertyAdded or FunctionAdded so a handler can insert them. The view
 * writes edits back through SaveFormula and signals them through FormulaIsChanged.
 * CheckFormulaCommand raises FormulaChanged before validating, so a handler that calls SaveFormula
 * updates the formula that validation then reads. The result is exposed through IsFormulaValid and
 * Error, and both raise PropertyChanged.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.CustomFunctions.UI;
using Eldeza.Editor.Basic.Events;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ExpressionEvaluator;
using Eldeza.Functional;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.FamiliesExplorer.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.FormulaEditing.ViewModels;
using Eldeza.PropertyPage.FormulaEditing.Resources;
using Eldeza.Windows.Input;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Eldeza.CommonValueObjects;
using Eldeza.Core.Wpf;

namespace Eldeza.PropertyPage.FormulaEditing.IndirectFormulaEditing
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class IndirectFormulaFieldSettingViewModel : IIndirectFormulaFieldSettingViewModel
    {
        private readonly ILifetime _lifetime;
        private readonly Type _editedPropertyType;
        private readonly string _localizedTargetTypeName;
        private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
        private readonly INonModalWindowService _nonModalWindowService;
        private readonly IConcurrentFunctionsViewModel _functionsViewModel;
        private readonly IConcurrentIndirectFormulaRepresentationConverter _indirectFormulaConverter;
        private readonly IFactory<Func<IEnumerable<IFamilyFacadeData>>, IFamilyPropertyIdentifiersHierarchyEditor> _propertyIdentifiersHierarchyEditorFactory;
        private readonly IActualFamilyFacadesData _actualFamilyFacadesData;

        private bool _isFormulaValid;
        /// <summary>
        /// Set by SaveFormula. TryGetFormulaError tests it before anything else, so a flagged
        /// formula is never parsed or compiled.
        /// </summary>
        private bool _formulaContainsSubstringsWithError;
        /// <summary>
        /// Starts true so the first check runs. CheckFormula clears it and FormulaIsChanged sets it
        /// again. It is also the whole CanExecute of CheckFormulaCommand.
        /// </summary>
        private bool _formulaIsChanged = true;
        /// <summary>
        /// Non-null only while the functions window is open. This disables
        /// ShowFunctionsListCommand, so only one such window exists at a time. The Closed handler
        /// resets it.
        /// </summary>
        private Window? _functionsWindow;
        private string _error = string.Empty;

        public IndirectFormulaFieldSettingViewModel(
            ILifetime lifetime,
            IndirectFormulaFieldSettingViewModelInitialisationData initialisationData,
            ISelectGuaranteedOrAnyFamilyViewModelFactory selectFamilyViewModelFactory,
            INonModalWindowService nonModalWindowService,
            IConcurrentExpressionEvaluator expressionEvaluator,
            IConcurrentFunctionsViewModel functionsViewModel,
            IConcurrentIndirectFormulaRepresentationConverter indirectFormulaConverter,
            IConcurrentTypeDefinitionSchema typeDefinitionSchema,
            IFactory<Func<IEnumerable<IFamilyFacadeData>>, IFamilyPropertyIdentifiersHierarchyEditor>
                propertyIdentifiersHierarchyEditorFactory)
        {
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(
                propertyIdentifiersHierarchyEditorFactory,
                nameof(propertyIdentifiersHierarchyEditorFactory));
            Guard.ThrowIf.Argument.IsNull(selectFamilyViewModelFactory, nameof(selectFamilyViewModelFactory));
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            Guard.ThrowIf.Argument.IsNull(indirectFormulaConverter, nameof(indirectFormulaConverter));
            Guard.ThrowIf.Argument.IsNull(functionsViewModel, nameof(functionsViewModel));
            Guard.ThrowIf.Argument.IsNull(nonModalWindowService, nameof(nonModalWindowService));
            Guard.ThrowIf.Argument.IsNull(expressionEvaluator, nameof(expressionEvaluator));

            // Runs before any field is assigned, so a dependency bound to another product instance
            // throws before the object is usable.
            ThrowIfDependsOnUnexpectedProductInstance(initialisationData);

            CurrentFormulaEvaluationDependencies = initialisationData.InitialFormulaEvaluationDependencies;
            _editedPropertyType = initialisationData.PropertyValueType;
            // Every identifier this class builds is stamped with this id, which keeps new
            // dependencies consistent with the check made above.
            DependencyInstanceId = initialisationData.AllowedProductInstanceIdForIndirectDependencies;
            _lifetime = lifetime;
            _expressionEvaluator = expressionEvaluator;
            _nonModalWindowService = nonModalWindowService;
            _functionsViewModel = functionsViewModel;
            _indirectFormulaConverter = indirectFormulaConverter;
            _propertyIdentifiersHierarchyEditorFactory = propertyIdentifiersHierarchyEditorFactory;
            ActualFamilyFacadesData = initialisationData.ActualFamilyFacadesData;
            // Used only to word the compile-failure message.
            _localizedTargetTypeName = typeDefinitionSchema.GetTypeDefinition(_editedPropertyType).LocalizedName;

            // The selector reads the facades lazily through the delegate. Its plain command adds
            // the selected property at the Self location, and the other two callbacks cover
            // location-specific and nested picks.
            SelectGuaranteedOrAnyFamilyViewModel = selectFamilyViewModelFactory.Create(
                () => initialisationData.ActualFamilyFacadesData.Values,
                initialisationData.FamilyFilter,
                new DelegateCommand(_ => AddPropertyToMask(FamilyLocationInHierarchy.Self)),
                AddPropertyToMask,
                AddNestedPropertyToMask);

            // Same instance as ActualFamilyFacadesData. EditProperty reads it.
            _actualFamilyFacadesData = initialisationData.ActualFamilyFacadesData;

            CheckFormulaCommand = new RelayCommand(
                _ => CanCheckFormula(),
                _ => CheckFormula());

            // Enabled only while no functions window is open.
            ShowFunctionsListCommand = new RelayCommand(
                _ => _functionsWindow == null,
                _ => ShowFunctionsList());
        }

        public ISelectGuaranteedOrAnyFamilyViewModel SelectGuaranteedOrAnyFamilyViewModel { get; }

        public IndirectFormulaEvaluationDependencies CurrentFormulaEvaluationDependencies { get; private set; }

        /// <summary>
        /// Recomputed from the current dependencies on every read and not cached, so it follows the
        /// latest SaveFormula.
        /// </summary>
        public IEnumerable<IIndirectFormulaSubstring> FormulaSubstrings =>
            _indirectFormulaConverter.SplitToSubstrings(CurrentFormulaEvaluationDependencies, ActualFamilyFacadesData);

        public IActualFamilyFacadesData ActualFamilyFacadesData { get; }

        public Optional<ProductInstanceId> DependencyInstanceId { get; }

        public bool IsFormulaValid
        {
            get => _isFormulaValid;
            set
            {
                _isFormulaValid = value;

                OnPropertyChanged();
            }
        }

        public string? Error
        {
            get => _error;
            private set
            {
                _error = value!;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns the same Error for any column name, so a bound view sees one error for the whole
        /// object.
        /// </summary>
        public string? this[string columnName] => Error;

        /// <summary>
        /// Re-arms the check and always marks the formula invalid. Error is cleared only when it
        /// holds text, which avoids a needless PropertyChanged.
        /// </summary>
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
        /// Only a property substring without an error can be edited; other inlines are ignored. The
        /// hierarchy editor lives in a child lifetime that is disposed when the method returns. A
        /// confirmed chain is raised through PropertyAdded, exactly like a new insertion.
        /// </summary>
        public void EditProperty(IndirectFormulaInline inline, Window parent)
        {
            Guard.ThrowIf.Argument.IsNull(inline, nameof(inline));
            if (inline.Substring.HasError || inline.Substring is not IndirectFormulaPropertySubstring propertySubstring)
            {
                return;
            }

            using var childLifetime = _lifetime.CreateLifetime();
            var propertiesChain = _propertyIdentifiersHierarchyEditorFactory.Create(childLifetime, () => _actualFamilyFacadesData.Values);
            if (propertiesChain.TryAskUserToEditHierarchy(
                    propertySubstring.InstanceFieldId.FamilyFieldIdChain.IdentifiersHierarchy,
                    out var properties,
                    parent))
            {
                AddNestedPropertyToMask(properties);
            }
        }

        public void SaveFormula(ConstantList<IIndirectFormulaSubstring> formulaSubstrings, bool invalidSubstringsAreMet)
        {
            // Rejects a default, uninitialized ConstantList.
            Guard.ThrowIf.Argument.IsStructNotInitialized(formulaSubstrings.IsValid, nameof(formulaSubstrings));
            // The caller's flag and any substring reporting an error both mark the formula as
            // containing unavailable elements.
            _formulaContainsSubstringsWithError = invalidSubstringsAreMet || formulaSubstrings.Any(substring => substring.HasError);
            // The converter turns the substrings back into expression text plus ordered
            // dependencies.
            CurrentFormulaEvaluationDependencies = _indirectFormulaConverter.BuildFormula(formulaSubstrings);
        }

        public ICommand CheckFormulaCommand { get; }

        public ICommand ShowFunctionsListCommand { get; }

        public event EventHandler<NamedIndirectPropertyIdentifier>? PropertyAdded;

        public event EventHandler<string>? FunctionAdded;

        public event EventHandler? FormulaChanged;

        private static void ThrowIfDependsOnUnexpectedProductInstance(
            IndirectFormulaFieldSettingViewModelInitialisationData initialisationData)
        {
            ConstantList<IndirectInstanceFieldId> dependencies = initialisationData.InitialFormulaEvaluationDependencies.Dependencies;
            Optional<ProductInstanceId> allowedDependencyId =
                initialisationData.AllowedProductInstanceIdForIndirectDependencies;

            ThrowIfDependsOnUnexpectedProductInstance(dependencies, allowedDependencyId);
        }

        /// <summary>
        /// Compares each dependency's ProductInstanceId with the expected Optional id. An empty
        /// dependency list always passes.
        /// </summary>
        private static void ThrowIfDependsOnUnexpectedProductInstance(
            ConstantList<IndirectInstanceFieldId> indirectDependencies,
            Optional<ProductInstanceId> expectedDependencyInstanceId)
        {
            if (indirectDependencies.Any(id => id.ProductInstanceId != expectedDependencyInstanceId))
            {
                throw new InvalidOperationException(
                    "IDs of indirect dependencies must be equal to the bound product instance ID.");
            }
        }

        private bool CanCheckFormula()
        {
            return _formulaIsChanged;
        }

        /// <summary>
        /// The event is raised even when nothing changed, and the method then returns early. The
        /// flag is cleared before validating, so repeating the check without an edit does nothing.
        /// </summary>
        private void CheckFormula()
        {
            FormulaChanged?.Invoke(this, EventArgs.Empty);

            if (!CanCheckFormula())
            {
                return;
            }

            _formulaIsChanged = false;

            var error = TryGetFormulaError();
            // No error gives IsFormulaValid true and Error set to an empty string. Any error gives
            // false and the message.
            IsFormulaValid = !error.HasValue;
            Error = error.ValueOrDefault(string.Empty);
        }

        /// <summary>
        /// The checks run in a fixed order, and the first failure wins: flagged substrings, then an
        /// empty or whitespace expression, then unresolvable dependencies, then compilation for the
        /// edited property type. For an expression like "{0} + {1}" with two dependencies, two
        /// parameters are added in dependency order, matching the placeholder indices that
        /// IndirectFormulaPropertySubstring writes.
        /// </summary>
        private Optional<string> TryGetFormulaError()
        {
            if (_formulaContainsSubstringsWithError)
            {
                return Strings.FormulaContainsUnavailableElements;
            }

            if (string.IsNullOrWhiteSpace(CurrentFormulaEvaluationDependencies.Expression))
            {
                return Strings.FormulaIsEmpty;
            }

            // Capacity equals the dependency count, one parameter per placeholder.
            var expressionBuilder =
                new ExpressionParameters.Builder(CurrentFormulaEvaluationDependencies.Dependencies.Count);

            foreach (var identifiersHierarchy in CurrentFormulaEvaluationDependencies.Dependencies
                         .Select(id => id.FamilyFieldIdChain))
            {
                // Only the last identifier of the chain is resolved. GetFullNestedPropertyId
                // builds chains top to bottom, so this is the deepest property, and it determines
                // the parameter's type and range.
                FamilyFieldIdInHierarchy lastIdentifierInHierarchy = identifiersHierarchy.IdentifiersHierarchy.Last();
                if (!ActualFamilyFacadesData.TryGetPropertyData(
                        lastIdentifierInHierarchy.FacadeId,
                        lastIdentifierInHierarchy.FieldId,
                        out IPropertyData? property))
                {
                    return Strings.FormulaContainsUnavailableElements;
                }

                // No value is supplied because only compilation is tested here. Type and valid
                // range come from the resolved property.
                expressionBuilder.Add(
                    Optional<object>.None,
                    property.Type.ValueType,
                    new RangeValues(property.RangeValidValues, false));
            }

            // Compiles against _editedPropertyType, so an expression whose result does not fit the
            // edited property fails here.
            if (!_expressionEvaluator.TryCompile(
                    CurrentFormulaEvaluationDependencies.Expression,
                    new ExpressionEvaluationContext(expressionBuilder.MoveToExpressionParameters(), null),
                    _editedPropertyType))
            {
                return Strings.FormulaIsNotCompiled(_localizedTargetTypeName);
            }

            return Optional<string>.None;
        }

        /// <summary>
        /// A function chosen in the window goes to AddFunctionToMask. The Closed handler clears the
        /// field, which re-enables the command.
        /// </summary>
        private void ShowFunctionsList()
        {
            _functionsWindow = new FunctionsWindow(_functionsViewModel, AddFunctionToMask);

            _functionsWindow.Closed += (_, _) => _functionsWindow = null;
            _nonModalWindowService.ShowOnOwner(_functionsWindow);
        }

        private void AddFunctionToMask(string functionName)
        {
            // For example, "SUM" is raised as "SUM()".
            var functionWithCallerBraces = functionName + "()";
            FunctionAdded?.Invoke(this, functionWithCallerBraces);
        }

        /// <summary>
        /// Does nothing unless the selected tree item is a property. The family comes from the
        /// item's parent.
        /// </summary>
        private void AddPropertyToMask(FamilyLocationInHierarchy familyLocation)
        {
            if (SelectGuaranteedOrAnyFamilyViewModel.SelectedItem is FamilyPropertyTreeItem property)
            {
                PropertyAdded?.Invoke(
                    this,
                    GetFullPropertyIdentifier(property.ParentFamilyTreeItem.FamilyData, property.PropertyData, familyLocation));
            }
        }

        private void AddNestedPropertyToMask(ConstantList<PropertyInHierarchyData> propertiesChain)
        {
            PropertyAdded?.Invoke(this, GetFullNestedPropertyIdentifier(propertiesChain));
        }

        /// <summary>
        /// Produces a single-level chain holding the given family, property and location.
        /// </summary>
        private NamedIndirectPropertyIdentifier GetFullPropertyIdentifier(
            IFamilyFacadeData familyData,
            IPropertyData propertyData,
            FamilyLocationInHierarchy familyLocation)
        {
            return new NamedIndirectPropertyIdentifier(
                PropertyNameProvider.GetPropertyAtomicName(familyData, propertyData, familyLocation),
                new IndirectInstanceFieldId(
                    DependencyInstanceId,
                    new NestedFamilyFieldIdInHierarchy(ConstantList.Create(
                        new FamilyFieldIdInHierarchy(
                            familyData.FacadeId,
                            propertyData.Id,
                            familyLocation)))));
        }

        private NamedIndirectPropertyIdentifier GetFullNestedPropertyIdentifier(
            ConstantList<PropertyInHierarchyData> topToBottomProperties)
        {
            // An empty chain would have no property to name or resolve.
            Guard.ThrowIf.Precondition.Failed(!topToBottomProperties.IsEmpty, "topToBottomFamilies.IsEmpty");
            string atomicName = PropertyNameProvider.GetAtomicNestedPropertyName(topToBottomProperties);
            NestedFamilyFieldIdInHierarchy fullId = GetFullNestedPropertyId(topToBottomProperties);
            return new NamedIndirectPropertyIdentifier(atomicName, new IndirectInstanceFieldId(DependencyInstanceId, fullId));
        }

        /// <summary>
        /// Maps each level in order, keeping the top-to-bottom sequence that TryGetFormulaError
        /// relies on when it takes the last element.
        /// </summary>
        private static NestedFamilyFieldIdInHierarchy GetFullNestedPropertyId(
            ConstantList<PropertyInHierarchyData> topToBottomProperties)
        {
            return new NestedFamilyFieldIdInHierarchy(topToBottomProperties.ToConstantList(data =>
                new FamilyFieldIdInHierarchy(
                    data.FamilyData.FacadeId,
                    data.PropertyData.Id,
                    new FamilyLocationInHierarchy(
                        data.FamilyLocation,
                        data.FamilyLocationLevel))));
        }

        /// <summary>
        /// Does nothing when no window is open. Closing it fires the Closed handler, which clears
        /// the field.
        /// </summary>
        public void CloseFunctionsWindow()
        {
            _functionsWindow?.Close();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// The compiler fills in the caller's name, for example "IsFormulaValid" from that setter.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
