/*
 * Abstract base view model for a dialog in which the user picks a product item in a tree and then
 * a property of it to link to a given dependent property. Choosing a tree item tells the
 * selected-objects client which object to monitor. When that client reports changed data, the
 * handler is queued through the UI dispatcher manager, and it rebuilds Properties from the
 * monitored families, keeping only the entries that the subclass's Filter accepts. Subclasses
 * supply CanSetDependency and SetDependency, which SetDependencyCommand calls.
 */
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.PropertyPage.FormulaEditing.ProductStructureTree;
using Eldeza.ProductSelectionSet;
using Eldeza.Windows.Input;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.Windows.Input.TreeViewItem.Filtering;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Prisarix.Extensions;
using Prisarix.Collections.WriteProtected.Constant.Set;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eldeza.Container;
using Eldeza.Core;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.RepositoryCommands.Client;

namespace Eldeza.PropertyPage.FormulaEditing.ViewModels;

internal abstract class ConcurrentDependencySettingViewModel : IConcurrentDependencySettingViewModel
{
    private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
    /// <summary>
    /// Created with the instance and given the tree in the constructor; FilterProvider exposes this
    /// same object.
    /// </summary>
    private readonly FilteringTreeProvider<ProductStructureItem> _filteringTreeProvider = new();
    private readonly IConcurrentSelectedObjectsClient _selectedObjectsClient;

    protected ConcurrentDependencySettingViewModel(
        ILifetime lifetime,
        IDataCacheEntry<IProductData> product,
        IPropertyDescriptionData dependentProperty,
        IConcurrentProductStructureTreeSelector productStructureTreeSelector,
        IConcurrentSelectedObjectsClient selectedObjectsClient,
        IConcurrentTypeDefinitionSchema typeDefinitionSchema,
        IConcurrentUIDispatcherManager dispatcherManager)
    {
        Guard.ThrowIf.Argument.IsNull(dispatcherManager);
        Guard.ThrowIf.Argument.IsNull(selectedObjectsClient);
        Guard.ThrowIf.Argument.IsNull(dependentProperty);
        Guard.ThrowIf.Argument.IsNull(lifetime);
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(productStructureTreeSelector);
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        _selectedObjectsClient = selectedObjectsClient;
        _typeDefinitionSchema = typeDefinitionSchema;
        // The tree must exist before SetTree, so these two lines keep their order.
        ProductItemViewModel = productStructureTreeSelector.CreateTree(lifetime, product);
        _filteringTreeProvider.SetTree(ProductItemViewModel);
        // Both delegates ignore the command parameter, so the subclass overrides alone decide
        // whether the command is enabled and what it does.
        SetDependencyCommand = new RelayCommand(_ => CanSetDependency(), _ => SetDependency());
        
        // Computed once from the dependent property's value type and not refreshed later.
        ExpressionType = typeDefinitionSchema.GetTypeDefinition(dependentProperty.ValueType).LocalizedName;
        // The callback does not rebuild Properties itself; InvokeAsync queues the rebuild on the
        // dispatcher manager.
        _selectedObjectsClient.SelectedObjectsDataChanged.Add(
            (_, data) => dispatcherManager.InvokeAsync(() => UpdateProperties(data)));
    }

    public ObservableCollection<PropertyDescriptionDataViewModel> Properties { get; } = new();
    public ProductStructureItem ProductItemViewModel { get; }
    public SelectionMode SelectionMode => SelectionMode.Single;
    public IFilterProvider FilterProvider => _filteringTreeProvider;
    public IContextMenuProvider? ContextMenuProvider => null;

    private PropertyDescriptionDataViewModel? _selectedProperty;

    /// <summary>
    /// The setter raises PropertyChanged on every assignment, even when the value does not change.
    /// </summary>
    public PropertyDescriptionDataViewModel? SelectedProperty
    {
        get => _selectedProperty;
        set
        {
            _selectedProperty = value;
            OnPropertyChanged();
        }
    }

    protected abstract bool CanSetDependency();

    protected abstract void SetDependency();

    public ICommand SetDependencyCommand { get; }

    public string ExpressionType { get; }

    /// <summary>
    /// Only the first element of a non-empty selection is monitored, so a selection {A, B} monitors
    /// A alone. An empty selection passes an empty array, which leaves no object monitored.
    /// </summary>
    Task IConcurrentProductStructureViewModel.SelectionChangedAsync(ConstantSet<InstanceId> selectionsSet)
    {
        // Rejects a default, uninitialised selection set before IsEmpty or First is read.
        Guard.ThrowIf.Argument.IsStructNotInitialized(selectionsSet.IsValid);
        return !selectionsSet.IsEmpty
            ? _selectedObjectsClient.SetObjectToMonitorAsync(selectionsSet.First())
            : _selectedObjectsClient.SetObjectsToMonitorAsync(Array.Empty<SelectionSetTuple>());
    }

    private void UpdateProperties(SelectedObjectsDescriptionData? selectedObjectsDescription)
    {
        // Clearing first makes each call replace the list rather than add to it, and null data
        // leaves it empty.
        Properties.Clear();
        if (selectedObjectsDescription is null)
            return;
        foreach (var familyDescriptionEntry in selectedObjectsDescription.Families)
        {
            // Family entries that hold no data are skipped silently.
            if (!familyDescriptionEntry.TryGetData(out var familyDescription))
                continue;
            // Single throws if a family description has no owner family id or more than one.
            var ownerFamilyId = familyDescription.OwnerFamilyIds.Single();
            // The query is lazy; AddRange enumerates it, so Filter and TransformDescriptionData
            // run once per property at that point.
            var descriptionDataViewModels = familyDescription.Properties
                .Where(property => Filter(ownerFamilyId, property))
                .Select(property => TransformDescriptionData(ownerFamilyId, property));
            Properties.AddRange(descriptionDataViewModels);
        }
    }

    protected abstract bool Filter(FamilyId ownerFamilyId, IPropertyDescriptionData propertyDescription);

    private PropertyDescriptionDataViewModel TransformDescriptionData(FamilyId ownerFamilyId,
        IPropertyDescriptionData descriptionData)
    {
        return new PropertyDescriptionDataViewModel(ownerFamilyId, descriptionData,
            GetLocalizedTypeName(descriptionData));
    }

    /// <summary>
    /// Throws on null and looks up the type's localized name the same way the constructor does for
    /// ExpressionType.
    /// </summary>
    protected string GetLocalizedTypeName(IPropertyDescriptionData propertyDescriptionData)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescriptionData);
        return _typeDefinitionSchema.GetTypeDefinition(propertyDescriptionData.ValueType).LocalizedName;
    }

    /// <summary>
    /// Lets subclasses rebuild from the client's current data directly, without going through the
    /// dispatcher.
    /// </summary>
    protected void UpdateProperties()
    {
        UpdateProperties(_selectedObjectsClient.CurrentData);
    }

#nullable disable
    public event PropertyChangedEventHandler PropertyChanged;
#nullable restore

    /// <summary>
    /// CallerMemberName fills in the name of the caller, so the SelectedProperty setter raises
    /// "SelectedProperty".
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
