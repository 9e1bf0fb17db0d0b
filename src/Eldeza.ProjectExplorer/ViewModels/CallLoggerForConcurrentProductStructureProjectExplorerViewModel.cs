/*
 * Wraps one object that implements every interface listed on the class and forwards each member
 * call to it. Each call, its arguments, its result or exception and its duration are logged
 * through the given logger. The constructor casts the single wrapped object to each interface and
 * stores those views in the fields. It also subscribes to the wrapped object's selection and
 * property-change events, so they can be raised again with this wrapper as sender. Every
 * forwarding member follows the same order: log the call at Debug, start a stopwatch, forward,
 * stop the stopwatch, log the return at Debug, or log a Warning and rethrow on exception.
 */
#pragma warning disable S101, S1006

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>Перехватчик вызовов реализации <see cref="IConcurrentProductStructureProjectExplorerViewModel"/>.</summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProductStructureProjectExplorerViewModel : IConcurrentProductStructureProjectExplorerViewModel, Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.ProductSelectionSet.ComponentUnselectedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// Each __item field holds the same wrapped object seen through one interface, so a forwarded
    /// call reaches the wrapped object's implementation of that interface.
    /// </summary>
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    /// <summary>
    /// Target of the OnRaise overload for ComponentUnselectedEventArgs packs.
    /// </summary>
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.ProductSelectionSet.ComponentUnselectedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item1;
    /// <summary>
    /// Target of the OnRaise overload for SelectionSetChangedEventArgs packs.
    /// </summary>
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item2;
    /// <summary>
    /// Receives OnProductSelected and ResetSearchFilter.
    /// </summary>
    private readonly IConcurrentProductStructureProjectExplorerViewModel __item3;
    /// <summary>
    /// Receives SelectionChangedAsync and the reads of ProductItemViewModel, SelectionMode,
    /// FilterProvider and ContextMenuProvider.
    /// </summary>
    private readonly Eldeza.Product.Gui.ViewModels.IConcurrentProductStructureViewModel __item4;
    /// <summary>
    /// Source of OnItemsSelected and OnItemsUnselected, both subscribed to in the constructor.
    /// </summary>
    private readonly Eldeza.Product.Gui.ViewModels.IConcurrentSelectableProductStructureViewModel __item5;
    /// <summary>
    /// Source of PropertyChanged, subscribed to in the constructor.
    /// </summary>
    private readonly System.ComponentModel.INotifyPropertyChanged __item6;
    /// <summary>
    /// Receives every Debug and Warning entry this wrapper writes; the constructor rejects null
    /// before storing it.
    /// </summary>
    private readonly Prisarix.Common.Logging.ILogger _logger;

    /// <summary>Добавляет или удаляет методы, вызываемые при событии <see cref="Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsSelected"/>.</summary>
    private event System.EventHandler<Eldeza.Product.Gui.ViewModels.SelectedItemsChangedEventArgs>? Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsSelected;

    /// <summary>Добавляет или удаляет методы, вызываемые при событии <see cref="Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsSelected"/>.</summary>
    event System.EventHandler<Eldeza.Product.Gui.ViewModels.SelectedItemsChangedEventArgs>? Eldeza.Product.Gui.ViewModels.IConcurrentSelectableProductStructureViewModel.OnItemsSelected
    {
        // Registers a handler on this wrapper's private OnItemsSelected event, not on the wrapped
        // object. The handler runs when the wrapped object raises its own event, through the
        // handler attached in the constructor.
        add
        {
            // Fixed name written into both the call entry and the return or Warning entry, so the
            // entries of one call share the same MethodName.
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.add_OnItemsSelected";
            var arguments = new System.Text.StringBuilder();
            // The cast to object makes the interpolation format the handler with its ToString,
            // which for a delegate gives its type name. A null handler formats as an empty string,
            // so the entry shows nothing after "value = ".
            arguments.Append($"System.EventHandler<Eldeza.Product.Gui.ViewModels.SelectedItemsChangedEventArgs> value = {(object?)value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Started after the call entry is logged, so the elapsed time covers the subscription
            // itself and not the first log write.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Adding a null handler leaves the event unchanged, and adding the same handler
                // twice makes it run twice per raise.
                Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsSelected += value;
                stopwatch.Stop();
                // Reached only when the subscription succeeded; on an exception no elapsed time is
                // logged.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                // The exception goes to the logger as its own argument of the Warning entry before
                // it is rethrown.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the failure as if they had called the wrapped member directly.
                throw;
            }
        }

        // Same logging steps as add. Removing a handler that was never added, or removing null,
        // leaves the event unchanged.
        remove
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.remove_OnItemsSelected";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"System.EventHandler<Eldeza.Product.Gui.ViewModels.SelectedItemsChangedEventArgs> value = {(object?)value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsSelected -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>Обработчик сигнала <see cref="Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsSelected"/>.</summary>
    private void Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_EventHandler_OnItemsSelected(object sender, Eldeza.Product.Gui.ViewModels.SelectedItemsChangedEventArgs? e)
    {
        // Raises the wrapped object's OnItemsSelected again for handlers registered on this
        // wrapper, with this wrapper as sender instead of the original sender. The
        // null-conditional call skips raising when no handler is registered, and e is passed on as
        // received, even when null.
        Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsSelected?.Invoke(this, e!);
    }

    /// <summary>Добавляет или удаляет методы, вызываемые при событии <see cref="Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsUnselected"/>.</summary>
    private event System.EventHandler<System.EventArgs>? Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsUnselected;

    /// <summary>Добавляет или удаляет методы, вызываемые при событии <see cref="Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsUnselected"/>.</summary>
    event System.EventHandler<System.EventArgs>? Eldeza.Product.Gui.ViewModels.IConcurrentSelectableProductStructureViewModel.OnItemsUnselected
    {
        // Same pattern as the OnItemsSelected add: the handler goes onto this wrapper's private
        // event, which the constructor's subscription to the wrapped object feeds.
        add
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.add_OnItemsUnselected";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"System.EventHandler<System.EventArgs> value = {(object?)value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // A handler added here is called only through the forwarding method below, never
                // directly by the wrapped object.
                Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsUnselected += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        // Removes only from this wrapper's private event; the constructor's subscription on the
        // wrapped object stays in place.
        remove
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.remove_OnItemsUnselected";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"System.EventHandler<System.EventArgs> value = {(object?)value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsUnselected -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>Обработчик сигнала <see cref="Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsUnselected"/>.</summary>
    private void Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_EventHandler_OnItemsUnselected(object sender, System.EventArgs? e)
    {
        // Forwards the wrapped object's OnItemsUnselected with this wrapper as sender, so a
        // subscriber comparing sender finds the wrapper it holds, not the wrapped object.
        Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_OnItemsUnselected?.Invoke(this, e!);
    }

    /// <summary>Добавляет или удаляет методы, вызываемые при событии <see cref="System_ComponentModel_INotifyPropertyChanged_PropertyChanged"/>.</summary>
    private event System.ComponentModel.PropertyChangedEventHandler? System_ComponentModel_INotifyPropertyChanged_PropertyChanged;

    /// <summary>Добавляет или удаляет методы, вызываемые при событии <see cref="System_ComponentModel_INotifyPropertyChanged_PropertyChanged"/>.</summary>
    event System.ComponentModel.PropertyChangedEventHandler? System.ComponentModel.INotifyPropertyChanged.PropertyChanged
    {
        // Handlers for PropertyChanged are kept on this wrapper's private event and are never
        // added to the wrapped object's event directly.
        add
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.add_PropertyChanged";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {(object?)value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // A null value leaves the event unchanged, as with the other add accessors.
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        remove
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.remove_PropertyChanged";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {(object?)value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Removing an unknown or null handler changes nothing.
                System_ComponentModel_INotifyPropertyChanged_PropertyChanged -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>Обработчик сигнала <see cref="System_ComponentModel_INotifyPropertyChanged_PropertyChanged"/>.</summary>
    private void System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs _)
    {
        // Passes the property-change arguments on unchanged, so PropertyName names the wrapped
        // object's property while sender is this wrapper. A listener that reads the value back
        // through sender therefore goes through this wrapper's logging members.
        System_ComponentModel_INotifyPropertyChanged_PropertyChanged?.Invoke(this, _!);
    }

    /// <summary>
    /// Takes the wrapped object as a plain object. It must implement every interface the fields are
    /// typed with; otherwise one of the casts below throws InvalidCastException and construction
    /// fails.
    /// </summary>
    internal CallLoggerForConcurrentProductStructureProjectExplorerViewModel(object __value, Prisarix.Common.Logging.ILogger logger)
    {
        // Both null checks run before any field is set, so a null argument fails before any cast
        // or event subscription.
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        // All casts are reference conversions on the same instance, so every field refers to that
        // one object.
        __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.ProductSelectionSet.ComponentUnselectedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value;
        __item2 = (Eldeza.EventBroker.IConcurrentEventSubscriber<object, Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value;
        __item3 = (IConcurrentProductStructureProjectExplorerViewModel)__value;
        __item4 = (Eldeza.Product.Gui.ViewModels.IConcurrentProductStructureViewModel)__value;
        __item5 = (Eldeza.Product.Gui.ViewModels.IConcurrentSelectableProductStructureViewModel)__value;
        __item6 = (System.ComponentModel.INotifyPropertyChanged)__value;
        // These three subscriptions link the wrapped object's events to this wrapper. No code here
        // removes them, so the wrapped object keeps a reference to this wrapper in its event
        // handlers.
        __item5.OnItemsSelected += new System.EventHandler<Eldeza.Product.Gui.ViewModels.SelectedItemsChangedEventArgs>(Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_EventHandler_OnItemsSelected);
        __item5.OnItemsUnselected += new System.EventHandler<System.EventArgs>(Eldeza_Product_Gui_ViewModels_IConcurrentSelectableProductStructureViewModel_EventHandler_OnItemsUnselected);
        __item6.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(System_ComponentModel_INotifyPropertyChanged_PropertyChangedEventHandler_PropertyChanged);
    }

    /// <summary>
    /// Implemented explicitly, so callers reach it only through the
    /// IConcurrentProductStructureViewModel interface, unlike the public members below.
    /// </summary>
    System.Threading.Tasks.Task Eldeza.Product.Gui.ViewModels.IConcurrentProductStructureViewModel.SelectionChangedAsync(Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId> selectionsSet)
    {
        const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.SelectionChangedAsync";
        var arguments = new System.Text.StringBuilder();
        // The set is formatted with its ToString; a null set shows as an empty value.
        arguments.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.InstanceId> selectionsSet = {(object?)selectionsSet} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The task is returned without awaiting it, so the stopwatch measures only the time
            // until the wrapped call hands back its task. An exception that faults the task later
            // is not caught or logged here; only exceptions thrown before the task is returned
            // reach the catch.
            var result = __item4.SelectionChangedAsync(selectionsSet);
            stopwatch.Stop();
            // ReturnValue is the Task object itself, not its eventual outcome.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            // Only synchronous failures of the wrapped call arrive here.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSource,TEventArgs,TPublicationStrategy,TExecutorStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventArgs})"/>
    public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ProductSelectionSet.ComponentUnselectedEventArgs> pack)
    {
        // Both OnRaise overloads log the same method name; the Arguments entry, which starts with
        // the pack type, tells them apart.
        const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.OnRaise";
        var arguments = new System.Text.StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ProductSelectionSet.ComponentUnselectedEventArgs> pack = {(object?)pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Routed through __item1, the ComponentUnselectedEventArgs subscriber view; as with
            // SelectionChangedAsync, the task is returned unawaited.
            var result = __item1.OnRaise(pack);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSource,TEventArgs,TPublicationStrategy,TExecutorStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventArgs})"/>
    public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs> pack)
    {
        const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.OnRaise";
        var arguments = new System.Text.StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ProductSelectionSet.SelectionSetChangedEventArgs> pack = {(object?)pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Routed through __item2, the SelectionSetChangedEventArgs subscriber view, with the
            // same unawaited task and timing limits.
            var result = __item2.OnRaise(pack);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Synchronous, so the logged elapsed time covers the whole forwarded call. A null productId is
    /// passed on unchanged and shows as an empty value in the call entry.
    /// </summary>
    public void OnProductSelected(Eldeza.ModelsRepository.DataProvider.ProductId? productId)
    {
        const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.OnProductSelected";
        var arguments = new System.Text.StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId? productId = {(object?)productId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.OnProductSelected(productId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// With no parameters the StringBuilder stays empty, so the call entry logs an empty Arguments
    /// value; the property getters below log the same way.
    /// </summary>
    public void ResetSearchFilter()
    {
        const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.ResetSearchFilter";
        var arguments = new System.Text.StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Any exception from the wrapped reset is logged as a Warning and rethrown unchanged.
            __item3.ResetSearchFilter();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.Product.Gui.ViewModels.IConcurrentProductStructureViewModel.ProductItemViewModel"/>
    public Eldeza.Product.Gui.ViewModels.ProductStructureItem ProductItemViewModel
    {
        // Reads the property from the wrapped object on every access with nothing cached, so each
        // read writes two Debug entries.
        get
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.get_ProductItemViewModel";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item4.ProductItemViewModel;
                stopwatch.Stop();
                // The value is handed to the logger as ReturnValue; how it is rendered depends on
                // the logger.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <inheritdoc cref="Eldeza.WPF.Controls.MultiSelectTreeView.IMultiSelectTreeViewViewModel.SelectionMode"/>
    public Eldeza.WPF.Controls.MultiSelectTreeView.SelectionMode SelectionMode
    {
        get
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.get_SelectionMode";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Read through __item4, the product-structure view of the wrapped object, as
                // FilterProvider and ContextMenuProvider are too.
                var result = __item4.SelectionMode;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <inheritdoc cref="Eldeza.WPF.Controls.MultiSelectTreeView.IMultiSelectTreeViewViewModel.FilterProvider"/>
    public Eldeza.Windows.Input.TreeViewItem.IFilterProvider FilterProvider
    {
        get
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.get_FilterProvider";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whatever provider the wrapped object returns is passed through as is, including
                // null.
                var result = __item4.FilterProvider;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <inheritdoc cref="Eldeza.WPF.Controls.MultiSelectTreeView.IMultiSelectTreeViewViewModel.ContextMenuProvider"/>
    public Eldeza.WPF.Controls.MultiSelectTreeView.IContextMenuProvider ContextMenuProvider
    {
        get
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProductStructureProjectExplorerViewModel.get_ContextMenuProvider";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Read fresh on every access, so two reads may return different providers if the
                // wrapped object changes it.
                var result = __item4.ContextMenuProvider;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
