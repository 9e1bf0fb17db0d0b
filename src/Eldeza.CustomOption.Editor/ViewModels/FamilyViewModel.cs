/*
 * Shows and edits the properties of the family selected elsewhere. SelectedFamilyChanged stores
 * that entry, clears the list, sets IsEditable and fills Properties through UpdateProperties.
 * UpdateProperties brings Properties in line with the family's visible properties and reuses
 * property view models kept in a cache keyed by property id. The add and remove commands do not
 * change Properties; they send repository commands. The list shows their effect once
 * UpdateProperties runs again for the selected family id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Eldeza.Container;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Wpf;
using Eldeza.CustomOption.Editor.ViewsSettings;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Windows.Input;
using JetBrains.Annotations;

namespace Eldeza.CustomOption.Editor.ViewModels;

/// <inheritdoc />
[InstancePerRequest(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
public sealed class FamilyViewModel : IFamilyViewModel
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    /// <summary>
    /// Passed to the property view model factory, and used as the parent of the short-lived
    /// lifetime for the creation dialog.
    /// </summary>
    private readonly ILifetime _lifetime;
    private readonly IModalWindowService _modalWindowService;
    private readonly IFactory<IPropertyCreatorViewModel> _propertyCreatorViewModelFactory;
    private readonly IFactory<IPropertyData, InstanceId, bool, IPropertyViewModel> _propertyViewModelFactory;
    private IDataCacheEntry<IFamilyFacadeData>? _selectedFamily;
    private IPropertyViewModel? _selectedProperty;
    /// <summary>
    /// Holds null until Settings is assigned.
    /// </summary>
    private PropertyListEditorControlSettings _settings = null!;
    private bool _isEditable;
    /// <summary>
    /// Only added to, never cleared, so view models survive family switches. They are reused by
    /// property id and refreshed through Update with the current family id.
    /// </summary>
    private readonly Dictionary<DataValueFieldId, IPropertyViewModel> _propertiesCache = new();

    /// <inheritdoc />
    public FamilyViewModel(IConcurrentRepositoryCommandsClient commandsClient, IModalWindowService modalWindowService,
        ILifetime lifetime, IFactory<IPropertyData, InstanceId, bool, IPropertyViewModel> propertyViewModelFactory,
        IFactory<IPropertyCreatorViewModel> propertyCreatorViewModelFactory)
    {
        Guard.ThrowIf.Argument.IsNull(propertyCreatorViewModelFactory, nameof(propertyCreatorViewModelFactory));
        Guard.ThrowIf.Argument.IsNull(propertyViewModelFactory, nameof(propertyViewModelFactory));
        Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));

        _lifetime = lifetime;
        _commandsClient = commandsClient;
        _modalWindowService = modalWindowService;
        _propertyViewModelFactory = propertyViewModelFactory;
        _propertyCreatorViewModelFactory = propertyCreatorViewModelFactory;

        // Always enabled; CreateProperty throws through its guard if no family is selected.
        AddPropertyCommand = new DelegateCommand(_ => CreateProperty());
        // Enabled only while a property is selected, which RemoveProperty also requires.
        RemovePropertyCommand = new RelayCommand(CanRemoveProperty, _ => RemoveProperty());
    }

    /// <inheritdoc />
    public PropertyListEditorControlSettings Settings
    {
        get => _settings;
        set
        {
            _settings = value;
            OnPropertyChanged();
        }
    }

    /// <inheritdoc />
    public bool IsEditable
    {
        get => _isEditable;
        private set
        {
            _isEditable = value;
            OnPropertyChanged();
        }
    }

    /// <inheritdoc />
    public ObservableCollection<IPropertyViewModel> Properties { get; } = new();

    /// <inheritdoc />
    public ICommand AddPropertyCommand { get; }

    /// <inheritdoc />
    public ICommand RemovePropertyCommand { get; }

    /// <inheritdoc />
    public IPropertyViewModel? SelectedProperty
    {
        get => _selectedProperty;
        set
        {
            _selectedProperty = value;
            OnPropertyChanged();
        }
    }

    /// <inheritdoc />
    public void SelectedFamilyChanged(IDataCacheEntry<IFamilyFacadeData>? facadeDataCache)
    {
        _selectedFamily = facadeDataCache;
        // The list is cleared before the data check, so a null entry or one without data leaves an
        // empty list with editing off.
        Properties.Clear();
        if (!TryGetFamilyFacadeData(facadeDataCache, out var familyData))
        {
            IsEditable = false;
            return;
        }

        IsEditable = familyData.IsEditable;
        // facadeDataCache is known to be non-null here because TryGetFamilyFacadeData returned
        // true.
        UpdateProperties(facadeDataCache.Id);
    }

    /// <inheritdoc />
    public void UpdateProperties(InstanceId familyDescriptionId)
    {
        // Returns early for ids of other families and when the selection has no data. This filters
        // the per-entry cache events forwarded by the family editor.
        if (!TryGetFamilyFacadeData(_selectedFamily, out var familyData) || !_selectedFamily!.Id.Equals(familyDescriptionId))
            return;

        var properties = familyData.Properties;
        
        // Hidden properties are skipped here, and the removal pass below drops any that are listed.
        foreach (var prop in properties.Where(p => p.EditMode.IsVisible()))
        {
            // A cached view model is refreshed in place and added again if it is missing, for
            // example after a family switch cleared Properties.
            if (_propertiesCache.TryGetValue(prop.Id, out var propertyViewModel))
            {
                propertyViewModel.Update(prop, _selectedFamily.Id, familyData.IsEditable);
                if (!Properties.Contains(propertyViewModel))
                {
                    Properties.Add(propertyViewModel);
                }
            }
            else
            {
                // The new view model is stored under its own Id, while lookups use prop.Id, so
                // reuse depends on the two being equal; Dictionary.Add throws if that key is
                // already present.
                var viewModel = _propertyViewModelFactory.Create(_lifetime, prop, familyDescriptionId, IsEditable);
                Properties.Add(viewModel);

                _propertiesCache.Add(viewModel.Id, viewModel);
            }
        }

        // ToList takes a snapshot, because removing from a collection while enumerating it throws.
        // View models whose property is gone or now hidden are removed from Properties but stay
        // cached. For example, if P2 becomes hidden, it is removed while P1 stays.
        foreach (var property in Properties.ToList())
        {
            if (properties.Any(p => p.EditMode.IsVisible() && p.Id.Equals(property.Id)))
                continue;

            Properties.Remove(property);
        }
    }

    private void CreateProperty()
    {
        Guard.ThrowIf.Field.IsNull(_selectedFamily, nameof(_selectedFamily));

        // The nested lifetime is disposed when the method ends, so the creator view model lives
        // only for this dialog and the send.
        using var nested = _lifetime.CreateLifetime();

        var vm = _propertyCreatorViewModelFactory.Create(nested);
        var winPropertyCreator = new CreatePropertyDialog(vm);

        // Stops if the dialog returns false or no type was chosen; a null dialog result is not
        // equal to false and continues when a type is set.
        if (_modalWindowService.ShowDialogOnOwner(winPropertyCreator) == false || vm.SelectedType is null)
            return;

        var property = new CreateCustomOptionPropertyData(vm.SelectedType.LocalizedName,
            vm.SelectedType.TypeDefinitionId);
        // The property is added on the repository side; Properties changes only when the resulting
        // cache event reaches UpdateProperties.
        var command = new AddPropertyToCustomOptionCommand(_selectedFamily!.Id, property);
        _commandsClient.SendCommand(command);
    }

    private bool CanRemoveProperty(object? o) => SelectedProperty is not null;

    private void RemoveProperty()
    {
        Guard.ThrowIf.Field.IsNull(SelectedProperty, nameof(SelectedProperty));
        Guard.ThrowIf.Field.IsNull(_selectedFamily, nameof(_selectedFamily));

        // The property is identified by the selected view model's Id within the selected family.
        var command = new RemovePropertyFromCustomOptionCommand(_selectedFamily!.Id, SelectedProperty!.Id);

        _commandsClient.SendCommand(command);
    }

    #region INotifyPropertyChanged Members

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    #endregion

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    private static bool TryGetFamilyFacadeData([NotNullWhen(true)] IDataCacheEntry<IFamilyFacadeData>? facadeDataCache,
        [MaybeNullWhen(false)] out IFamilyFacadeData facadeData)
    {
        // An out parameter must be assigned on every path, so it is reset to default whenever the
        // result is false, whatever TryGetData left in it.
        if (facadeDataCache is null || !facadeDataCache.TryGetData(out facadeData))
        {
            facadeData = default;
            return false;
        }

        return true;
    }
}
