/*
 * Keeps the list of families that can take new options, tracks which one is selected, and passes
 * selection and data changes on to the injected family view model. The constructor builds the list
 * from the client repository, selects its first entry and sets up the add command. Two event
 * subscriptions refresh the view later. A project-level cache change rebuilds the whole list and
 * selects the first entry that was not there before. A change to one family entry only asks the
 * family view model to refresh properties for that instance id. The selection setter and both
 * handlers share one lock.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.CustomOption.Editor.Resources;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Windows.Input;
using JetBrains.Annotations;

namespace Eldeza.CustomOption.Editor.ViewModels;

/// <inheritdoc
///     cref="IConcurrentFamilyEditorViewModel" />
[InstancePerRequest(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
public sealed class ConcurrentFamilyEditorViewModel : IConcurrentFamilyEditorViewModel,
    IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyFacadesData>, TopLevelDataCacheChangedEventArgs,
        IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
    IConcurrentEventSubscriber<IDataCacheEntry<ModelsRepository.BasicData.IFamilyFacadeData>, TopLevelDataCacheChangedEventArgs,
        IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// Read only by UpdateOptions, which takes the current families data from it on each rebuild.
    /// </summary>
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    private ObservableCollection<IDataCacheEntry<ModelsRepository.BasicData.IFamilyFacadeData>> _options = new();
    private IDataCacheEntry<ModelsRepository.BasicData.IFamilyFacadeData>? _selectedOption;
    /// <summary>
    /// Shared by the SelectedOption setter and both OnRaise handlers. UpdateOptions inside a
    /// handler sets SelectedOption, which takes this lock again on the same thread; a C# lock
    /// allows that.
    /// </summary>
    private readonly object _syncRoot = new();

    /// <inheritdoc />
    public ConcurrentFamilyEditorViewModel(IFamilyViewModel familyViewModel, IConcurrentClientRepository clientRepository,
        IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(familyViewModel, nameof(familyViewModel));

        _clientRepository = clientRepository;
        _commandsClient = commandsClient;

        FamilyViewModel = familyViewModel;

        // The initial collection is empty, so every new entry counts as new and UpdateOptions
        // already selects the first one; the next line selects that same entry again, or null when
        // no family qualifies.
        UpdateOptions();

        SelectedOption = Families.FirstOrDefault();

        // The command has no can-execute check. The list is rebuilt only by UpdateOptions, so a
        // created option appears only after the cache change event arrives.
        AddFamilyCommand = new DelegateCommand(CreateOption);
    }

    /// <inheritdoc />
    public ObservableCollection<IDataCacheEntry<ModelsRepository.BasicData.IFamilyFacadeData>> Families
    {
        get => _options;
        // The whole collection is replaced rather than edited, so bindings pick up the new
        // instance through PropertyChanged.
        private set
        {
            _options = value;
            OnPropertyChanged();
        }
    }

    /// <inheritdoc />
    public IFamilyViewModel FamilyViewModel { get; }

    /// <inheritdoc />
    public ICommand AddFamilyCommand { get; }

    /// <inheritdoc />
    public IDataCacheEntry<ModelsRepository.BasicData.IFamilyFacadeData>? SelectedOption
    {
        get => _selectedOption;
        set
        {
            lock (_syncRoot)
            {
                _selectedOption = value;
                // FamilyViewModel.SelectedFamilyChanged clears and rebuilds its Properties, so
                // those are current before listeners of SelectedOption are notified; null is
                // passed through and leaves the property list empty.
                FamilyViewModel.SelectedFamilyChanged(value);
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// The new option gets its name from a localized resource and starts with no properties.
    /// </summary>
    private void CreateOption(object? obj) => _commandsClient.SendCommand(
        new CreateCustomOptionCommand(Strings.NewOption, Array.Empty<CreateCustomOptionPropertyData>()));

    #region IConcurrentEventSubscriber

    Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectFamilyFacadesData>, TopLevelDataCacheChangedEventArgs,
        IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        lock (_syncRoot)
        {
            // Any change to the project families data triggers a full rebuild and may move the
            // selection.
            UpdateOptions();
            return Task.CompletedTask;
        }
    }

    #endregion

    #region IConcurrentEventSubscriber

    Task IConcurrentEventSubscriber<IDataCacheEntry<ModelsRepository.BasicData.IFamilyFacadeData>, TopLevelDataCacheChangedEventArgs,
        IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>.OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));
        
        lock (_syncRoot)
        {
            // Each change carries an instance id, and FamilyViewModel.UpdateProperties ignores ids
            // other than its selected family.
            foreach (var change in pack)
            {
                FamilyViewModel.UpdateProperties(change.EventArgs.InstanceId);
            }
            
            return Task.CompletedTask;
        }
    }

    #endregion

    private void UpdateOptions()
    {
        // Keeps only appendable families and puts editable ones first. OrderBy sorts false before
        // true, so [A read-only, B editable] becomes [B, A]. The sort is stable, so repository
        // order is kept within each group.
        var families = new ObservableCollection<IDataCacheEntry<ModelsRepository.BasicData.IFamilyFacadeData>>(
            _clientRepository.GetFamiliesData().Facades
                .Where(IsFamilyAppendable)
                .OrderBy(family => !IsFamilyEditable(family)));
        
        // Families still holds the previous list here. The first entry missing from it is taken,
        // such as an option just created by AddFamilyCommand. If nothing is new, the result is
        // null and the selection is cleared.
        var selectedFamily = families.FirstOrDefault<IDataCacheEntry<ModelsRepository.BasicData.IFamilyFacadeData>>(
            opt => !Families.Contains(opt));

        // Assigned only after the comparison above, because that comparison needs the old
        // collection.
        Families = families;
        SelectedOption = selectedFamily;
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

    /// <summary>
    /// Можно ли добавлять в это устройство опции
    /// </summary>
    private static bool IsFamilyAppendable(IDataCacheEntry<ModelsRepository.BasicData.IFamilyFacadeData> familyCacheEntry)
    {
        // An entry whose data cannot be read is left out of the list.
        if (!familyCacheEntry.TryGetData<ModelsRepository.BasicData.IFamilyFacadeData>(out var familyData)) return false;

        return familyData.Accessibility == ModelsRepository.PredefinedFamilies.FamilyAccessibility.Appendable;
    }

    /// <summary>
    /// Является ли опция, которую добавили в проект редактируемой
    /// </summary>
    private static bool IsFamilyEditable(IDataCacheEntry<ModelsRepository.BasicData.IFamilyFacadeData> familyCacheEntry) =>
        familyCacheEntry.TryGetData<ModelsRepository.BasicData.IFamilyFacadeData>(out var familyData) && familyData.IsEditable;
}
