/*
 * Wraps one object that implements the concurrent local-changes view model, property-change
 * notification and two data-cache event-subscriber interfaces, and forwards every member call to
 * it with logging around the call. Each forwarded member logs its name and arguments at debug
 * level, times the call with a Stopwatch, then logs the return value and elapsed milliseconds, or
 * logs a warning and rethrows if the call throws. The constructor casts the single wrapped object
 * to each interface once and keeps one typed field per interface. It also subscribes to the
 * wrapped object's PropertyChanged, so change notifications reach the proxy's own handlers with
 * the proxy as sender.
 */
namespace Eldeza.Collaboration.Visualization;
using MethodFullName = System.String;
using MethodArguments = System.String;

using VcsDataSubscriber = Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IVCSData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>;
using VcsLocalChangesDataSubscriber = Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IVCSLocalChangesData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;

using Eldeza.EventBroker;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;

using Prisarix.Common.Logging;

/// <summary>
/// DebuggerStepThrough makes the debugger step through these forwarding members instead of stopping
/// in them, so stepping into a call does not halt inside the logging wrapper.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLocalChangesViewModel :
    IConcurrentLocalChangesViewModel,
    INotifyPropertyChanged,
    VcsDataSubscriber,
    IConcurrentEventSubscriber,
    VcsLocalChangesDataSubscriber
{
    /// <summary>
    /// The six fields below hold the same wrapped object seen through different interfaces, so each
    /// forwarded member can call it without casting again.
    /// </summary>
    private readonly IConcurrentEventSubscriber _subscriber;
    private readonly VcsDataSubscriber _vcsDataSubscriber;
    private readonly VcsLocalChangesDataSubscriber _vcsLocalChangesDataSubscriber;
    private readonly IConcurrentLocalChangesViewModel _viewModel;
    private readonly INotifyPropertyChanged _notifyPropertyChanged;
    private readonly ILogger _logger;

    /// <summary>
    /// Holds handlers attached to the proxy; they are kept here rather than passed to the wrapped
    /// object so that OnPropertyChanged can raise them with the proxy as sender.
    /// </summary>
    private event PropertyChangedEventHandler _propertyChanged;

    /// <summary>
    /// Explicit implementation, so handlers are only added through an INotifyPropertyChanged
    /// reference; both accessors change only the local handler list and do not touch the wrapped
    /// object's event.
    /// </summary>
    event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
    {
        add
        {
            // The logged name uses the wrapped view model's type name rather than the proxy's, so
            // log entries read as calls on the view model itself.
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.add_PropertyChanged";
            // The handler is interpolated through its ToString; a null handler produces an empty
            // text after the equals sign.
            MethodArguments arguments = $"System.ComponentModel.PropertyChangedEventHandler? value = {value} ";
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            // The stopwatch starts after the entry log, so the measured time covers only the
            // forwarded operation and not the logging before it.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _propertyChanged += value;
                // Stopping before the exit log keeps that log call out of the measured time; on
                // the exception path no elapsed time is logged.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the failure exactly as if the proxy were absent.
                throw;
            }
        }
        remove
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.remove_PropertyChanged";
            MethodArguments arguments = $"System.ComponentModel.PropertyChangedEventHandler? value = {value} ";
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _propertyChanged -= value;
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
    /// The wrapped object arrives as object and is cast to each interface below; if it lacks any
    /// one of them, construction fails with an InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentLocalChangesViewModel(object __value, ILogger logger)
    {
        // Null checks run before any cast, so a null argument fails here with an argument error
        // rather than during the casts.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;

        // These are explicit casts, not as-casts, so a missing interface throws at once instead of
        // leaving a null field that would fail on first use.
        _subscriber = (IConcurrentEventSubscriber)__value;
        _vcsDataSubscriber = (VcsDataSubscriber)__value;
        _vcsLocalChangesDataSubscriber = (VcsLocalChangesDataSubscriber)__value;
        _viewModel = (IConcurrentLocalChangesViewModel)__value;
        _notifyPropertyChanged = (INotifyPropertyChanged)__value;

        // Subscribing in the constructor means property changes raised by the wrapped object from
        // now on reach handlers attached to the proxy. The wrapped object's event then holds a
        // reference to this proxy for as long as the subscription lasts; this class has no
        // matching unsubscription.
        _notifyPropertyChanged.PropertyChanged += OnPropertyChanged;
    }

    /// <summary>
    /// Re-raises the wrapped object's notification with the same event arguments but with the proxy
    /// as sender, so bindings made against the proxy see the change as coming from the object they
    /// bound to.
    /// </summary>
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // The null-conditional call makes a change with no attached handlers a no-op.
        _propertyChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Explicit implementation for the data-cache subscriber over IVCSData entries. Both OnRaise
    /// implementations log the same method name and differ only in which interface they forward to.
    /// </summary>
    Task VcsDataSubscriber.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.OnRaise";
        // The pack is logged through its ToString, so what appears in the log depends on how
        // EventPack formats itself.
        MethodArguments arguments = $"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ";
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The returned task is not awaited here: the elapsed time measures only the
            // synchronous part of OnRaise until it hands back the task. A fault inside the task is
            // not seen by the catch below; only exceptions thrown before the task is returned are
            // logged.
            Task result = _vcsDataSubscriber.OnRaise(pack);
            stopwatch.Stop();
            // ReturnValue is the Task object itself, not the outcome of the work it represents.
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
    /// Same forwarding as the method above, but for the subscriber over IVCSLocalChangesData
    /// entries; the two are told apart by interface, not by the logged name.
    /// </summary>
    Task VcsLocalChangesDataSubscriber.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.OnRaise";
        MethodArguments arguments = $"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ";
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // As above, the task is passed back unawaited, so the timing and the catch cover only
            // the synchronous part of the call.
            Task result = _vcsLocalChangesDataSubscriber.OnRaise(pack);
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
    /// Returns the wrapped view model's collection instance as is; the proxy neither copies nor
    /// wraps it.
    /// </summary>
    public IReadOnlyCollection<TransactionRepresentation> Changes
    {
        get
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.get_Changes";
            // Getters take no arguments, so an empty argument text is logged.
            MethodArguments arguments = string.Empty;
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                IReadOnlyCollection<TransactionRepresentation> result = _viewModel.Changes;
                stopwatch.Stop();
                // The collection is passed to the logger as ReturnValue, so how much of its
                // content is written depends on the logger's formatting.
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

    /// <summary>
    /// Both accessors forward directly; the proxy holds no copy of the value, so reads always
    /// reflect the wrapped view model's current state.
    /// </summary>
    public string CommitMessage
    {
        get
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.get_CommitMessage";
            MethodArguments arguments = string.Empty;
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                string result = _viewModel.CommitMessage;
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
        // The setter does not raise PropertyChanged itself; any notification comes from the
        // wrapped object and is re-raised through OnPropertyChanged.
        set
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.set_CommitMessage";
            // The full message text is written into the debug log; a null value appears as nothing
            // after the equals sign.
            MethodArguments arguments = $"string value = {value} ";
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _viewModel.CommitMessage = value;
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
    /// Same get and set forwarding as CommitMessage, with the new value logged in full before it is
    /// passed on.
    /// </summary>
    public string NewBranchName
    {
        get
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.get_NewBranchName";
            MethodArguments arguments = string.Empty;
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                string result = _viewModel.NewBranchName;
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
        set
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.set_NewBranchName";
            MethodArguments arguments = $"string value = {value} ";
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Validation or rejection of the name, if any, happens in the wrapped view model;
                // an exception thrown there is logged as a warning and rethrown.
                _viewModel.NewBranchName = value;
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
    /// Read-only here; the value is computed or stored by the wrapped view model and only read
    /// through.
    /// </summary>
    public string CommitInCurrentBranchName
    {
        get
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.get_CommitInCurrentBranchName";
            MethodArguments arguments = string.Empty;
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                string result = _viewModel.CommitInCurrentBranchName;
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

    /// <summary>
    /// A bool is logged as True or False in both accessors.
    /// </summary>
    public bool IsCreateNewBranch
    {
        get
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.get_IsCreateNewBranch";
            MethodArguments arguments = string.Empty;
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                bool result = _viewModel.IsCreateNewBranch;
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
        set
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.set_IsCreateNewBranch";
            MethodArguments arguments = $"bool value = {value} ";
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The wrapped view model decides what changing this flag affects; the proxy only
                // forwards the value and times the call.
                _viewModel.IsCreateNewBranch = value;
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
    /// Read and write both pass straight to the wrapped view model, each with entry, exit and
    /// timing logs.
    /// </summary>
    public bool AmendButtonSelected
    {
        get
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.get_AmendButtonSelected";
            MethodArguments arguments = string.Empty;
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                bool result = _viewModel.AmendButtonSelected;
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
        set
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.set_AmendButtonSelected";
            MethodArguments arguments = $"bool value = {value} ";
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _viewModel.AmendButtonSelected = value;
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
    /// Read-only flag taken from the wrapped view model at each call; the proxy does not cache it,
    /// so every read is logged again.
    /// </summary>
    public bool CanCommitToCurrentBranch
    {
        get
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.get_CanCommitToCurrentBranch";
            MethodArguments arguments = string.Empty;
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                bool result = _viewModel.CanCommitToCurrentBranch;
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

    /// <summary>
    /// Only the getter is wrapped: the proxy returns the wrapped command object itself, so
    /// executing the command or querying whether it can execute is not logged by this class.
    /// </summary>
    public ICommand CreateCommitCommand
    {
        get
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.get_CreateCommitCommand";
            MethodArguments arguments = string.Empty;
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                ICommand result = _viewModel.CreateCommitCommand;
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

    /// <summary>
    /// As with CreateCommitCommand, only fetching the command is logged and timed; its Execute and
    /// CanExecute calls go straight to the wrapped object's command.
    /// </summary>
    public ICommand AmendCommitCommand
    {
        get
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.get_AmendCommitCommand";
            MethodArguments arguments = string.Empty;
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                ICommand result = _viewModel.AmendCommitCommand;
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

    /// <summary>
    /// The returned command is the wrapped view model's own instance, so its CanExecuteChanged
    /// notifications reach bindings directly and not through the proxy.
    /// </summary>
    public ICommand UndoCommand
    {
        get
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.get_UndoCommand";
            MethodArguments arguments = string.Empty;
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                ICommand result = _viewModel.UndoCommand;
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

    /// <summary>
    /// Same pattern as UndoCommand: one logged and timed read that hands back the wrapped view
    /// model's command unchanged.
    /// </summary>
    public ICommand RedoCommand
    {
        get
        {
            MethodFullName methodName = "Eldeza.Collaboration.Visualization.ConcurrentLocalChangesViewModel.get_RedoCommand";
            MethodArguments arguments = string.Empty;
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
            var stopwatch = Stopwatch.StartNew();
            try
            {
                ICommand result = _viewModel.RedoCommand;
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
}
