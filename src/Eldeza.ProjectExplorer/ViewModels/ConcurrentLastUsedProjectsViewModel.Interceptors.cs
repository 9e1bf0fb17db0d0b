/*
 * Two wrappers around an object that implements the last-used-projects view model, two event
 * subscriber interfaces, IDisposable and INotifyPropertyChanged. The first forwards each member to
 * the wrapped object and writes debug entries for the call, its result and its duration, logging
 * and rethrowing any exception. The second runs each member inside a scope from
 * DisposeBlockerScopeManager, which throws once disposal has begun and lets Dispose wait for
 * scopes already open before disposing the wrapped object. Both re-raise the wrapped object's
 * PropertyChanged with themselves as sender. Since both implement every interface the other casts
 * to and take a plain object, either can wrap the other.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.Interceptors;
using Eldeza.Windows.Input;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using ContextMenuItem = Eldeza.Windows.Input.ContextMenu.ContextMenuItem;

namespace Eldeza.ProjectExplorer.ViewModels;

#region "Протоколирующий посредник для ConcurrentLastUsedProjectsViewModel"
/// <summary>
/// Реализует интерфейс <see cref="IConcurrentLastUsedProjectsViewModel"/>, протоколируя каждое обращение
/// к методам, свойствам и событиям композированного объекта: аргументы, возвращаемое значение,
/// время выполнения и возникшие исключения.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLastUsedProjectsViewModel :
    IDisposable,
    IConcurrentLastUsedProjectsViewModel,
    INotifyPropertyChanged,
    IConcurrentEventSubscriber<object, LastUsedProjectsUpdatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
    IConcurrentEventSubscriber
{
    /// <summary>
    /// All five interface fields refer to the same wrapped object; the constructor casts __value
    /// once per interface.
    /// </summary>
    private readonly IConcurrentEventSubscriber _eventSubscriber;
    private readonly IConcurrentEventSubscriber<object, LastUsedProjectsUpdatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> _lastUsedProjectsSubscriber;
    private readonly IConcurrentLastUsedProjectsViewModel _viewModel;
    private readonly IDisposable _disposable;
    private readonly INotifyPropertyChanged _notifyPropertyChanged;
    private readonly ILogger _logger;

    /// <summary>
    /// Holds handlers added through the explicit accessors and is raised only when the wrapped
    /// object reports a change.
    /// </summary>
    private event PropertyChangedEventHandler? PropertyChangedCore;

    event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
    {
        add
        {
            string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentLastUsedProjectsViewModel.add_PropertyChanged";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                PropertyChangedCore += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        remove
        {
            string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentLastUsedProjectsViewModel.remove_PropertyChanged";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"System.ComponentModel.PropertyChangedEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                PropertyChangedCore -= value;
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

    /// <summary>
    /// Every cast runs at construction, so __value must implement all five interfaces or
    /// construction fails with InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentLastUsedProjectsViewModel(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        _eventSubscriber = (IConcurrentEventSubscriber)__value;
        _lastUsedProjectsSubscriber = (IConcurrentEventSubscriber<object, LastUsedProjectsUpdatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
        _viewModel = (IConcurrentLastUsedProjectsViewModel)__value;
        _disposable = (IDisposable)__value;
        _notifyPropertyChanged = (INotifyPropertyChanged)__value;
        _notifyPropertyChanged.PropertyChanged += OnInnerPropertyChanged;
    }

    public Task OnRaise(EventPack<LastUsedProjectsUpdatedEventArgs> pack)
    {
        string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentLastUsedProjectsViewModel.OnRaise";
        StringBuilder arguments = new StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.Infrastructure.Model.UserData.LastUsedProjectsUpdatedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The Task is returned without being awaited, so the logged time covers only the
            // synchronous part of OnRaise, the logged return value is the Task object itself, and
            // an exception stored in the Task is not seen by this catch block.
            Task result = _lastUsedProjectsSubscriber.OnRaise(pack);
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

    public void Dispose()
    {
        string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentLastUsedProjectsViewModel.Dispose";
        StringBuilder arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // Dispose is forwarded and logged like any other member; this wrapper adds no check
            // for repeated calls.
            _disposable.Dispose();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public IReadOnlyList<ContextMenuItem> Projects
    {
        get
        {
            string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentLastUsedProjectsViewModel.get_Projects";
            StringBuilder arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                IReadOnlyList<ContextMenuItem> result = _viewModel.Projects;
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
    }

    private void OnInnerPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Replacing sender with this makes the logging wrapper appear as the source of the
        // notification.
        PropertyChangedCore?.Invoke(this, e);
    }
}
#endregion

#region "Посредник, защищающий ConcurrentLastUsedProjectsViewModel от обращений во время и после Dispose"
/// <summary>
/// Реализует интерфейс <see cref="IConcurrentLastUsedProjectsViewModel"/>, сохраняя потокобезопасность:
/// генерирует исключение при попытке вызова любого метода или свойства интерфейса после начала
/// вызова метода <see cref="IDisposable.Dispose"/>.
/// </summary>
/// <remarks>
/// Перед вызовом метода <see cref="IDisposable.Dispose"/> композированного объекта посредник дожидается
/// завершения всех ранее начатых обращений к нему. Это гарантирует, что после возврата из метода
/// <see cref="IDisposable.Dispose"/> композированный объект больше не используется.
/// Повторный вызов <see cref="IDisposable.Dispose"/> ничего не делает.
/// </remarks>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentLastUsedProjectsViewModel :
    IDisposable,
    IConcurrentLastUsedProjectsViewModel,
    INotifyPropertyChanged,
    IConcurrentEventSubscriber<object, LastUsedProjectsUpdatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>,
    IConcurrentEventSubscriber
{
    private readonly IConcurrentEventSubscriber _eventSubscriber;
    private readonly IConcurrentEventSubscriber<object, LastUsedProjectsUpdatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy> _lastUsedProjectsSubscriber;
    private readonly IConcurrentLastUsedProjectsViewModel _viewModel;
    private readonly IDisposable _disposable;
    private readonly INotifyPropertyChanged _notifyPropertyChanged;
    /// <summary>
    /// Tracks open scopes and the disposed mark; it is created per wrapper, so it counts only calls
    /// made through this instance, not direct calls on the wrapped object.
    /// </summary>
    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

    private event PropertyChangedEventHandler? PropertyChangedCore;

    event PropertyChangedEventHandler? INotifyPropertyChanged.PropertyChanged
    {
        add
        {
            // The using block ends the scope when the accessor exits, whether it returns normally
            // or throws, so the scope is released on both paths.
            using (DisposeBlockerScope scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                PropertyChangedCore += value;
            }
        }
        remove
        {
            using (DisposeBlockerScope scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                PropertyChangedCore -= value;
            }
        }
    }

    /// <summary>
    /// Each interface is cast here, so an unsuitable object fails at construction; the scope
    /// manager is created before the casts.
    /// </summary>
    internal GuardFromConcurrentDisposeForConcurrentLastUsedProjectsViewModel(object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
        _eventSubscriber = (IConcurrentEventSubscriber)__value;
        _lastUsedProjectsSubscriber = (IConcurrentEventSubscriber<object, LastUsedProjectsUpdatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>)__value;
        _viewModel = (IConcurrentLastUsedProjectsViewModel)__value;
        _disposable = (IDisposable)__value;
        _notifyPropertyChanged = (INotifyPropertyChanged)__value;
        _notifyPropertyChanged.PropertyChanged += OnInnerPropertyChanged;
    }

    public Task OnRaise(EventPack<LastUsedProjectsUpdatedEventArgs> pack)
    {
        using (DisposeBlockerScope scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
        {
            // The scope closes as soon as OnRaise hands back its Task, so work the Task still does
            // afterwards lies outside the scope and Dispose does not wait for it.
            return _lastUsedProjectsSubscriber.OnRaise(pack);
        }
    }

    public void Dispose()
    {
        // When TryMarkDisposed returns false, Dispose has already started, so a second call
        // returns at once without waiting or disposing again, even if the first call is still
        // waiting.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // Order matters: marking first stops new calls from entering, waiting next lets calls
        // already inside finish, and only then is the wrapped object disposed, so no call
        // forwarded through this wrapper runs against a disposed object.
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        _disposable.Dispose();
    }

    public IReadOnlyList<ContextMenuItem> Projects
    {
        get
        {
            using (DisposeBlockerScope scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                // The scope covers only reading the list reference; the caller's later use of the
                // returned list is not covered.
                return _viewModel.Projects;
            }
        }
    }

    private void OnInnerPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Notifications from the wrapped object are forwarded without opening a scope, so disposal
        // does not block them.
        PropertyChangedCore?.Invoke(this, e);
    }
}
#endregion
