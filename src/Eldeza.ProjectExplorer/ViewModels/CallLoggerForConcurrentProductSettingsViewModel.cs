/*
 * Wraps one object that acts as a product-settings view model, a property-change source and three
 * data-cache event subscribers, and forwards every member call to it unchanged while logging. Each
 * forwarded getter, setter, event accessor and OnRaise handler passes through one of the two
 * Invoke helpers. These log the call and its arguments at Debug level, time it, then log the
 * result and elapsed milliseconds, or log a Warning and rethrow on failure. Property-change
 * notifications from the wrapped object are re-raised with this wrapper as sender, so bindings
 * attached to the wrapper still see updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Eldeza.CustomOption.Editor.ViewModels;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.WPF.Controls.MultiSelectTreeView;
using Eldeza.Windows.Input.TreeViewItem;
using Prisarix.Common.Logging;
using FamilyFacadeSubscriber = Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.IFamilyFacadeData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>;
using ProductFamiliesSubscriber = Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductFamiliesData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>;
using ProjectFamilyFacadesSubscriber = Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectFamilyFacadesData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>;

namespace Eldeza.ProjectExplorer.ViewModels
{
    /// <summary>
    /// The debugger does not stop inside these forwarding members when stepping.
    /// </summary>
    [DebuggerStepThrough]
    [Interceptors.InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentProductSettingsViewModel : IConcurrentProductSettingsViewModel,
        INotifyPropertyChanged,
        ProductFamiliesSubscriber,
        IConcurrentEventSubscriber,
        ProjectFamilyFacadesSubscriber,
        FamilyFacadeSubscriber
    {
        /// <summary>
        /// Prefixed to each logged member name so entries read like calls on the wrapped view model
        /// type, for example
        /// "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductSettingsViewModel.get_RepositoryFilter".
        /// </summary>
        private const string MethodPrefix = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductSettingsViewModel.";
        /// <summary>
        /// Placed before the pack's string form when logging any of the three OnRaise calls, so the
        /// argument text is this prefix, then pack.ToString(), then a trailing space.
        /// </summary>
        private const string PackArguments = "Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = ";

        private readonly IConcurrentEventSubscriber _subscriber;
        private readonly FamilyFacadeSubscriber _familyFacadeSubscriber;
        private readonly ProductFamiliesSubscriber _productFamiliesSubscriber;
        private readonly ProjectFamilyFacadesSubscriber _projectFamilyFacadesSubscriber;
        private readonly IConcurrentProductSettingsViewModel _viewModel;
        private readonly INotifyPropertyChanged _notifyPropertyChanged;
        private readonly ILogger _logger;

        /// <summary>
        /// Holds the handlers added through the wrapper's own PropertyChanged event, kept apart
        /// from the wrapped object's event so the sender can be replaced with the wrapper.
        /// </summary>
        private event PropertyChangedEventHandler? _propertyChanged;

        /// <summary>
        /// Every cast is applied to the same object, so __value must implement all six interfaces;
        /// otherwise a cast throws InvalidCastException and no wrapper is created. Null arguments
        /// fail in the guards before any cast runs.
        /// </summary>
        internal CallLoggerForConcurrentProductSettingsViewModel(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            _subscriber = (IConcurrentEventSubscriber)__value;
            _familyFacadeSubscriber = (FamilyFacadeSubscriber)__value;
            _productFamiliesSubscriber = (ProductFamiliesSubscriber)__value;
            _projectFamilyFacadesSubscriber = (ProjectFamilyFacadesSubscriber)__value;
            _viewModel = (IConcurrentProductSettingsViewModel)__value;
            _notifyPropertyChanged = (INotifyPropertyChanged)__value;
            // Subscribed once here, so every notification of the wrapped object reaches the
            // wrapper's handlers through OnSourcePropertyChanged, whenever those handlers were
            // added.
            _notifyPropertyChanged.PropertyChanged += OnSourcePropertyChanged;
        }

        /// <summary>
        /// Adding and removing handlers is itself logged, with the delegate's string form as the
        /// argument. Only _propertyChanged changes, never the wrapped object's event.
        /// </summary>
        event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
        {
            add => Invoke(MethodPrefix + "add_PropertyChanged",
                $"System.ComponentModel.PropertyChangedEventHandler? value = {value} ",
                () => { _propertyChanged += value; });
            remove => Invoke(MethodPrefix + "remove_PropertyChanged",
                $"System.ComponentModel.PropertyChangedEventHandler? value = {value} ",
                () => { _propertyChanged -= value; });
        }

        /// <summary>
        /// Re-raises with this as sender and the original event args, and does nothing when no
        /// handler is attached.
        /// </summary>
        private void OnSourcePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            _propertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// All three OnRaise overloads log under the same name "OnRaise", so a log line does not
        /// show which data-cache subscription fired. Invoke&lt;Task&gt; returns as soon as the task
        /// is handed back, so the logged time covers only the synchronous part, and the logged
        /// return value is the task itself.
        /// </summary>
        Task FamilyFacadeSubscriber.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
            => Invoke(MethodPrefix + "OnRaise", $"{PackArguments}{pack} ", () => _familyFacadeSubscriber.OnRaise(pack));

        Task ProductFamiliesSubscriber.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
            => Invoke(MethodPrefix + "OnRaise", $"{PackArguments}{pack} ", () => _productFamiliesSubscriber.OnRaise(pack));

        Task ProjectFamilyFacadesSubscriber.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
            => Invoke(MethodPrefix + "OnRaise", $"{PackArguments}{pack} ", () => _projectFamilyFacadesSubscriber.OnRaise(pack));

        /// <summary>
        /// Getters log an empty argument string, and the returned value is passed to the logger as
        /// the ReturnValue property.
        /// </summary>
        public IReadOnlyList<ITreeListBoxItem> RepositoryFamilyHierarchies
            => Invoke(MethodPrefix + "get_RepositoryFamilyHierarchies", string.Empty, () => _viewModel.RepositoryFamilyHierarchies);

        public IReadOnlyList<ITreeListBoxItem> ComponentFamilyHierarchies
            => Invoke(MethodPrefix + "get_ComponentFamilyHierarchies", string.Empty, () => _viewModel.ComponentFamilyHierarchies);

        public IFamilyViewModel FamilyViewModel
            => Invoke(MethodPrefix + "get_FamilyViewModel", string.Empty, () => _viewModel.FamilyViewModel);

        public IConcurrentProductPropertiesViewModel ProductPropertiesViewModel
            => Invoke(MethodPrefix + "get_ProductPropertiesViewModel", string.Empty, () => _viewModel.ProductPropertiesViewModel);

        public ICommand AddFamilyToComponentCommand
            => Invoke(MethodPrefix + "get_AddFamilyToComponentCommand", string.Empty, () => _viewModel.AddFamilyToComponentCommand);

        public ICommand RemoveFamilyFromComponentCommand
            => Invoke(MethodPrefix + "get_RemoveFamilyFromComponentCommand", string.Empty, () => _viewModel.RemoveFamilyFromComponentCommand);

        public ICommand AddFamilyCommand
            => Invoke(MethodPrefix + "get_AddFamilyCommand", string.Empty, () => _viewModel.AddFamilyCommand);

        public ITreeListBoxItem? SelectedRepositoryFamilyHierarchyTreeItem
        {
            get => Invoke(MethodPrefix + "get_SelectedRepositoryFamilyHierarchyTreeItem", string.Empty,
                () => _viewModel.SelectedRepositoryFamilyHierarchyTreeItem);
            // Setters log the new value and use the Action overload, so their return entry shows
            // only the elapsed time.
            set => Invoke(MethodPrefix + "set_SelectedRepositoryFamilyHierarchyTreeItem",
                $"Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem? value = {value} ",
                () => { _viewModel.SelectedRepositoryFamilyHierarchyTreeItem = value; });
        }

        public ITreeListBoxItem? SelectedComponentFamilyHierarchyTreeItem
        {
            get => Invoke(MethodPrefix + "get_SelectedComponentFamilyHierarchyTreeItem", string.Empty,
                () => _viewModel.SelectedComponentFamilyHierarchyTreeItem);
            set => Invoke(MethodPrefix + "set_SelectedComponentFamilyHierarchyTreeItem",
                $"Eldeza.Windows.Input.TreeViewItem.ITreeListBoxItem? value = {value} ",
                () => { _viewModel.SelectedComponentFamilyHierarchyTreeItem = value; });
        }

        public IContextMenuProvider RepositoryFamilyContextMenuProvider
            => Invoke(MethodPrefix + "get_RepositoryFamilyContextMenuProvider", string.Empty, () => _viewModel.RepositoryFamilyContextMenuProvider);

        public IContextMenuProvider ProductFamilyContextMenuProvider
            => Invoke(MethodPrefix + "get_ProductFamilyContextMenuProvider", string.Empty, () => _viewModel.ProductFamilyContextMenuProvider);

        public string RepositoryFilter
        {
            get => Invoke(MethodPrefix + "get_RepositoryFilter", string.Empty, () => _viewModel.RepositoryFilter);
            set => Invoke(MethodPrefix + "set_RepositoryFilter", $"string value = {value} ",
                () => { _viewModel.RepositoryFilter = value; });
        }

        public string ComponentFilter
        {
            get => Invoke(MethodPrefix + "get_ComponentFilter", string.Empty, () => _viewModel.ComponentFilter);
            set => Invoke(MethodPrefix + "set_ComponentFilter", $"string value = {value} ",
                () => { _viewModel.ComponentFilter = value; });
        }

        public TreeItems.FamilyTreeItem? SelectedFamily
            => Invoke(MethodPrefix + "get_SelectedFamily", string.Empty, () => _viewModel.SelectedFamily);

        /// <summary>
        /// Logs the call, runs it exactly once, and on success logs the result with the elapsed
        /// milliseconds. On any exception, the Warning entry passes the exception under an @-marked
        /// placeholder, and the bare throw rethrows the original exception with its stack trace
        /// intact. No elapsed time is logged on that path.
        /// </summary>
        private T Invoke<T>(string methodName, string arguments, Func<T> call)
        {
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            // Started after the Debug entry, so the time spent logging the call is not counted; a
            // getter that takes 3 ms logs "returns" followed by its value and "for 3 ms".
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                T result = call();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Follows the same sequence as Invoke&lt;T&gt; for calls with no result; setters and the
        /// event accessors use it.
        /// </summary>
        private void Invoke(string methodName, string arguments, Action call)
        {
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                call();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
