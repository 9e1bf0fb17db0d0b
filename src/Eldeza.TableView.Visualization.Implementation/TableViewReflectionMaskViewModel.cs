/*
 * Backs an editor for a table view reflection mask: it keeps the current mask with its
 * dependencies, turns it into substrings for display and rebuilds it from edited substrings.
 * Picking a property, nested property or function raises an event carrying a named identifier or
 * text for the editor to insert. The editor is expected to call MaskIsChanged on edits and
 * SaveMask with the current substrings. CheckMaskCommand then runs the validity check, which sets
 * IsMaskValid and Error. The lifetime, repository and property editor factory serve EditProperty,
 * which opens a child lifetime for each edit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.CustomFunctions.UI;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.ExpressionEvaluator;
using Eldeza.FamiliesExplorer;
using Eldeza.FamiliesExplorer.FamilySelection;
using Eldeza.FamiliesExplorer.Interfaces;
using Eldeza.FamiliesExplorer.TreeItems;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.ViewModels;
using Eldeza.Container;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Extensions;

namespace Eldeza.TableView.Visualization.Implementation
{
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	sealed class TableViewReflectionMaskViewModel : ITableViewReflectionMaskViewModel
	{
		/// <summary>
		/// Every argument is checked for null before any field is assigned, so a failed guard
		/// leaves no half-built instance.
		/// </summary>
		public TableViewReflectionMaskViewModel
		(
			ILifetime lifetime,
			ITableViewCountersViewModel countersViewModel,
			ISelectGuaranteedOrAnyFamilyViewModelFactory selectFamilyViewModelFactory,
			IConcurrentClientRepository clientRepository,
			TableViewReflectionMask initialMask,
			IConcurrentExpressionEvaluator expressionEvaluator,
			INonModalWindowService nonModalWindowService,
			IConcurrentFunctionsViewModel functionsViewModel,
			IConcurrentTableViewMaskToSubstringsConverter maskToSubstringsConverter,
			IConcurrentTableViewMaskToExpressionConverter maskToExpressionConverter,
			IFamilyAllowabilityFilter familyFilter,
			IConcurrentClientPropertyInfoProvider propertyInfoProvider,
			IFactory<Func<IEnumerable<IFamilyFacadeData>>, IFamilyPropertyIdentifiersHierarchyEditor> propertyIdentifiersHierarchyEditorFactory
		)
		{
			Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
			Guard.ThrowIf.Argument.IsNull(propertyIdentifiersHierarchyEditorFactory, nameof(propertyIdentifiersHierarchyEditorFactory));
			Guard.ThrowIf.Argument.IsNull(selectFamilyViewModelFactory, nameof(selectFamilyViewModelFactory));
			Guard.ThrowIf.Argument.IsNull(familyFilter, nameof(familyFilter));
			Guard.ThrowIf.Argument.IsNull(countersViewModel, nameof(countersViewModel));
			Guard.ThrowIf.Argument.IsNull(propertyInfoProvider, nameof(propertyInfoProvider));
			Guard.ThrowIf.Argument.IsNull(maskToExpressionConverter, nameof(maskToExpressionConverter));
			Guard.ThrowIf.Argument.IsNull(maskToSubstringsConverter, nameof(maskToSubstringsConverter));
			Guard.ThrowIf.Argument.IsNull(functionsViewModel, nameof(functionsViewModel));
			Guard.ThrowIf.Argument.IsNull(nonModalWindowService, nameof(nonModalWindowService));
			Guard.ThrowIf.Argument.IsNull(expressionEvaluator, nameof(expressionEvaluator));
			Guard.ThrowIf.Argument.IsNull(initialMask, nameof(initialMask));
			Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
			_maskWithDependencies = new MaskWithDependencies(initialMask);
			CountersViewModel = countersViewModel;
			_lifetime = lifetime;
			_expressionEvaluator = expressionEvaluator;
			_nonModalWindowService = nonModalWindowService;
			_functionsViewModel = functionsViewModel;
			_maskToSubstringsConverter = maskToSubstringsConverter;
			_maskToExpressionConverter = maskToExpressionConverter;
			_propertyInfoProvider = propertyInfoProvider;
			_propertyIdentifiersHierarchyEditorFactory = propertyIdentifiersHierarchyEditorFactory;
			_clientRepository = clientRepository;

			// The selector reads families through GetFamiliesFacadesData on demand. Its command
			// adds the selected property at the Self location, and the two callbacks pass on
			// properties and nested chains picked inside the selector.
			SelectGuaranteedOrAnyFamilyViewModel = selectFamilyViewModelFactory.Create
			(GetFamiliesFacadesData, familyFilter, new DelegateCommand(_ => AddPropertyToMask(FamilyLocationInHierarchy.Self)),
				AddPropertyToMask, AddNestedPropertyToMask);

			// Enabled only while an edit is pending since the last check.
			CheckMaskCommand = new RelayCommand(_ => CanCheckMask(), _ => CheckMask());
			// Disabled while the functions window is open; the window's Closed handler clears the
			// field and enables it again.
			ShowFunctionsListCommand = new RelayCommand(_ => _functionsWindow == null, _ => ShowFunctionsList());
		}

		public ITableViewCountersViewModel CountersViewModel { get; }

		public ISelectGuaranteedOrAnyFamilyViewModel SelectGuaranteedOrAnyFamilyViewModel { get; }

		/// <summary>
		/// Rebuilt from the stored mask on every read, so callers always see the last saved state.
		/// </summary>
		public TableViewReflectionMask TableViewMask => _maskWithDependencies.ToReflectionMask();

		/// <summary>
		/// Recomputed on each read with the current counter names, so renamed counters show up
		/// without saving the mask again.
		/// </summary>
		public IEnumerable<IMaskSubstring> MaskSubstrings =>
			_maskToSubstringsConverter.SplitToSubstrings(_maskWithDependencies, CountersViewModel.CountersNames).AsEnumerable();

		public bool IsMaskValid
		{
			get => _isMaskValid;
			set
			{
				_isMaskValid = value;
				OnPropertyChanged(nameof(IsMaskValid));
			}
		}

		public string Error
		{
			get => _error;

			private set
			{
				_error = value;
				OnPropertyChanged(nameof(Error));
			}
		}

		/// <summary>
		/// Every column name yields the same Error text.
		/// </summary>
		public string this[string columnName] => Error;

		/// <summary>
		/// Marks the mask dirty so CheckMaskCommand becomes available, clears any shown error and
		/// holds the mask invalid until the next check.
		/// </summary>
		public void MaskIsChanged()
		{
			_maskIsChanged = true;
			if (!string.IsNullOrEmpty(Error))
			{
				Error = string.Empty;
			}

			IsMaskValid = false;
		}

		/// <summary>
		/// Throws on an uninitialised list. The error flag is set when the caller reports invalid
		/// input or when any substring has an error. This method does not set the dirty flag, so it
		/// does not enable a check by itself.
		/// </summary>
		public void SaveMask(ConstantList<IMaskSubstring> maskSubstrings, bool invalidSubstringsAreMet)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized(maskSubstrings.IsValid, nameof(maskSubstrings));
			_maskContainsSubstringsWithError = invalidSubstringsAreMet || maskSubstrings.Any(static substring => substring.HasError);
			_maskWithDependencies = _maskToSubstringsConverter.BuildTableViewMask(maskSubstrings);
		}

		public ICommand CheckMaskCommand { get; }

		public ICommand ShowFunctionsListCommand { get; }

		public event EventHandler<NamedPropertyIdentifier>? PropertyAdded;

		public event EventHandler<NamedNestedPropertyIdentifier>? NestedPropertyAdded;

		public event EventHandler<string>? FunctionAdded;

		public event EventHandler? MaskChanged;

		public CountersNames GetCountersNames() => CountersViewModel.CountersNames;

		public InstanceId GetGlobalCounterId() => CountersViewModel.GlobalCounterId;

		/// <summary>
		/// This mask has no summation kind, so the method always returns false with the default
		/// value.
		/// </summary>
		public bool TryGetSummationKind(out SummationKind summationKind)
		{
			summationKind = default;
			return false;
		}

		/// <summary>
		/// Substrings with errors are not edited. The editor lifetime is disposed when the method
		/// returns, so the hierarchy editor lives only for the dialog. Substrings other than nested
		/// or plain property substrings are ignored.
		/// </summary>
		public void EditProperty(TableViewMaskInline inline, Window? parent)
		{
			Guard.ThrowIf.Argument.IsNull(inline, nameof(inline));
			var substring = inline.Substring;

			if (substring.HasError)
			{
				return;
			}

			using var propertiesEditorLifetime = _lifetime.CreateLifetime();
			// The delegate reads the repository each time it is called and drops facades without
			// data.
			var propertyIdsHierarchyEditor = _propertyIdentifiersHierarchyEditorFactory.Create(propertiesEditorLifetime,
				() => _clientRepository.GetFamiliesData().Facades.SelectNotNull(entry => entry.GetData()));

			switch (substring)
			{
				case NestedPropertyMaskSubstring nestedPropertySubstring:
				{
					if (propertyIdsHierarchyEditor.TryAskUserToEditHierarchy(nestedPropertySubstring.NestedFamilyFieldIdentifier.IdentifiersHierarchy,
						out var propertyTreeItems, parent))
					{
						AddPropertiesToMask(propertyTreeItems);
					}

					break;
				}
				case PropertyMaskSubstring propertySubstring:
				{
					if (propertyIdsHierarchyEditor.TryAskUserToEditHierarchy(propertySubstring.FamilyFieldIdInHierarchy,
						out var propertyTreeItems, parent))
					{
						AddPropertiesToMask(propertyTreeItems);
					}

					break;
				}
			}
		}

		/// <summary>
		/// A single item is raised as a plain property. Two or more become a nested chain. An empty
		/// list also takes the nested branch, where the precondition fails, but only if a handler
		/// is attached, because the null-conditional call skips evaluating its argument otherwise.
		/// </summary>
		private void AddPropertiesToMask(ConstantList<PropertyInHierarchyData> propertyDatas)
		{
			if (propertyDatas.Count == 1)
			{
				PropertyAdded?.Invoke(this, GetFullPropertyIdentifier(propertyDatas[0].FamilyData, propertyDatas[0].PropertyData,
					new FamilyLocationInHierarchy(propertyDatas[0].FamilyLocation, propertyDatas[0].FamilyLocationLevel)));
			}
			else
			{
				AddNestedPropertyToMask(propertyDatas);
			}
		}

		/// <summary>
		/// Counters, nested properties, line breaks, properties and text; any other substring type
		/// is reported as not handleable.
		/// </summary>
		private static readonly ConstantSet<Type> HandleableMaskSubstrings = ConstantSet.Create
		(
			typeof(CounterMaskSubstring),
			typeof(NestedPropertyMaskSubstring),
			typeof(NewLineMaskSubstring),
			typeof(PropertyMaskSubstring),
			typeof(TextMaskSubstring)
		);

		/// <summary>
		/// Whether the mask takes pieces of the given kind: counters, properties, nested properties, line breaks and text.
		/// </summary>
		public bool CanHandle<TMaskSubstring>() where TMaskSubstring : IMaskSubstring => HandleableMaskSubstrings.Contains(typeof(TMaskSubstring));

		private bool CanCheckMask() => _maskIsChanged;

		/// <summary>
		/// MaskChanged is raised before the flags are read, so a handler that calls SaveMask or
		/// MaskIsChanged changes what this check sees. The dirty flag is then cleared. Substrings
		/// with errors fail at once with the unavailable-elements message. An empty mask counts as
		/// valid. Otherwise the mask must convert to an expression and compile with a string
		/// result.
		/// </summary>
		private void CheckMask()
		{
			MaskChanged?.Invoke(this, EventArgs.Empty);

			if (!CanCheckMask())
			{
				return;
			}

			_maskIsChanged = false;

			if (_maskContainsSubstringsWithError)
			{
				IsMaskValid = false;
				Error = Resources.Strings.MaskContainsUnavailableElements;
				return;
			}

			if (string.IsNullOrEmpty(_maskWithDependencies.Mask))
			{
				IsMaskValid = true;
				return;
			}

			// The converter may return a cached conversion for the same mask.
			var maskExpressionConversion = _maskToExpressionConverter.GetOrCreateExpressionByMask(_maskWithDependencies);

			if (!maskExpressionConversion.TryFinishConversion(_propertyInfoProvider.ValueInfoProvider, out var expression, out var context))
			{
				IsMaskValid = false;
				Error = global::Eldeza.TableView.Visualization.Resources.Strings.MaskIsInvalid;
				return;
			}

			// A null evaluation parent is passed; only the conversion context feeds compilation.
			IsMaskValid = _expressionEvaluator.TryCompile(expression, new ExpressionEvaluationContext(context, null), typeof(string));
			if (!IsMaskValid)
			{
				Error = global::Eldeza.TableView.Visualization.Resources.Strings.MaskIsInvalid;
			}
		}

		/// <summary>
		/// The window gets AddFunctionToMask as its pick callback. Clearing the field on Closed
		/// lets the command and CloseFunctionsWindow treat the window as gone.
		/// </summary>
		private void ShowFunctionsList()
		{
			_functionsWindow = new FunctionsWindow(_functionsViewModel, AddFunctionToMask);
			_functionsWindow.Closed += (_, _) => _functionsWindow = null;
			_nonModalWindowService.ShowOnOwner(_functionsWindow);
		}

		private void AddFunctionToMask(string functionName)
		{
			// For example, a function named Sum is raised as "Sum()".
			var addedFunction = functionName + "()";
			FunctionAdded?.Invoke(this, addedFunction);
		}

		/// <summary>
		/// Does nothing unless the selected tree item is a property. The family comes from the
		/// item's parent family node.
		/// </summary>
		private void AddPropertyToMask(FamilyLocationInHierarchy familyLocation)
		{
			if (SelectGuaranteedOrAnyFamilyViewModel.SelectedItem is FamilyPropertyTreeItem propertyTreeItem)
			{
				PropertyAdded?.Invoke(this, GetFullPropertyIdentifier(propertyTreeItem.ParentFamilyTreeItem.FamilyData, propertyTreeItem.PropertyData,
					familyLocation));
			}
		}

		/// <summary>
		/// Entries whose data is null are dropped.
		/// </summary>
		private IEnumerable<IFamilyFacadeData> GetFamiliesFacadesData() => _clientRepository.GetFamiliesData().Facades.Select(entry => entry.GetData())
			.WhereNotNull();

		private void AddNestedPropertyToMask(ConstantList<PropertyInHierarchyData> propertiesChain) =>
			NestedPropertyAdded?.Invoke(this, GetFullNestedPropertyIdentifier(propertiesChain));

		/// <summary>
		/// Top-to-bottom order is kept in both the display name and the identifier chain.
		/// </summary>
		private static NamedNestedPropertyIdentifier GetFullNestedPropertyIdentifier(ConstantList<PropertyInHierarchyData> topToBottomFamilies)
		{
			Guard.ThrowIf.Precondition.Failed(!topToBottomFamilies.IsEmpty, nameof(topToBottomFamilies) + "." + nameof(topToBottomFamilies.IsEmpty));
			var name = PropertyNameProvider.GetAtomicNestedPropertyName(topToBottomFamilies);
			var fullPropertyId = GetFullNestedPropertyId(topToBottomFamilies);
			return new NamedNestedPropertyIdentifier(name, fullPropertyId);
		}

		/// <summary>
		/// Each link becomes one field id made from its facade id, property id and location. A
		/// two-family chain gives a two-element list in the same order.
		/// </summary>
		private static NestedFamilyFieldIdInHierarchy GetFullNestedPropertyId(ConstantList<PropertyInHierarchyData> topToBottomFamilies) =>
			new(topToBottomFamilies.ToConstantList
			(
				static data => new FamilyFieldIdInHierarchy(data.FamilyData.FacadeId, data.PropertyData.Id,
					new FamilyLocationInHierarchy(data.FamilyLocation, data.FamilyLocationLevel))
			));

		/// <summary>
		/// The atomic name and the identifier are both built from the same family, property and
		/// location.
		/// </summary>
		private static NamedPropertyIdentifier GetFullPropertyIdentifier(IFamilyFacadeData familyData, IPropertyData propertyData,
			FamilyLocationInHierarchy familyLocation) =>
				new(PropertyNameProvider.GetPropertyAtomicName(familyData, propertyData, familyLocation),
				new FamilyFieldIdInHierarchy(familyData.FacadeId, propertyData.Id, familyLocation));

		/// <summary>
		/// Does nothing when no functions window is open.
		/// </summary>
		public void CloseFunctionsWindow() => _functionsWindow?.Close();

		public event PropertyChangedEventHandler? PropertyChanged;

		private void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		private readonly ILifetime _lifetime;
		private readonly IConcurrentClientRepository _clientRepository;
		private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
		private readonly INonModalWindowService _nonModalWindowService;
		private readonly IConcurrentFunctionsViewModel _functionsViewModel;
		private readonly IConcurrentTableViewMaskToSubstringsConverter _maskToSubstringsConverter;
		private readonly IConcurrentTableViewMaskToExpressionConverter _maskToExpressionConverter;
		private readonly IConcurrentClientPropertyInfoProvider _propertyInfoProvider;
		private readonly IFactory<Func<IEnumerable<IFamilyFacadeData>>, IFamilyPropertyIdentifiersHierarchyEditor> _propertyIdentifiersHierarchyEditorFactory;

		private MaskWithDependencies _maskWithDependencies;
		/// <summary>
		/// Starts true so the first check runs even before any edit.
		/// </summary>
		private bool _maskIsChanged = true;
		private bool _isMaskValid;
		private bool _maskContainsSubstringsWithError;
		/// <summary>
		/// Starts empty rather than null, so string.IsNullOrEmpty checks and bindings see no error.
		/// </summary>
		private string _error = string.Empty;
		/// <summary>
		/// Non-null only while the functions window is open.
		/// </summary>
		private Window? _functionsWindow;
	}
}
