/*
 * Wraps one object that implements the project-commands holder and a project-lifetime event
 * subscriber. It forwards the OnRaise callback and the three command getters to that object,
 * logging each call, its result or exception and its elapsed time. The constructor casts the
 * single wrapped object to each interface. Every member then logs the call at Debug, times the
 * forwarded call, and logs the return at Debug, or logs a Warning and rethrows on exception. No
 * events are forwarded.
 */
#pragma warning disable S101, S1006

using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>Перехватчик вызовов реализации <see cref="IConcurrentProjectCommandsHolder"/>.</summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProjectCommandsHolder : IConcurrentProjectCommandsHolder, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.Project.IConcurrentProjectManager, Eldeza.Project.ProjectLifetimeChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>
{
    /// <summary>
    /// All three __item fields refer to the same wrapped object, seen through one interface each.
    /// </summary>
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.Project.IConcurrentProjectManager, Eldeza.Project.ProjectLifetimeChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy> __item1;
    private readonly IConcurrentProjectCommandsHolder __item2;
    private readonly Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// The wrapped object must implement all three field interfaces; a missing one makes its cast
    /// throw InvalidCastException, so construction fails.
    /// </summary>
    internal CallLoggerForConcurrentProjectCommandsHolder(object __value, Prisarix.Common.Logging.ILogger logger)
    {
        // The null checks come first, so a null argument fails before any cast.
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.Project.IConcurrentProjectManager, Eldeza.Project.ProjectLifetimeChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IUIThreadRaiseExecutorStrategy>)__value;
        __item2 = (IConcurrentProjectCommandsHolder)__value;
    }

    /// <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSource,TEventArgs,TPublicationStrategy,TExecutorStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventArgs})"/>
    public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.Project.ProjectLifetimeChangedEventArgs> pack)
    {
        // The Arguments entry carries the pack formatted with its ToString, or an empty value when
        // the pack is null.
        const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectCommandsHolder.OnRaise";
        var arguments = new System.Text.StringBuilder();
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.Project.ProjectLifetimeChangedEventArgs> pack = {(object?)pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The returned task is not awaited, so the elapsed time covers only the call until the
            // task is handed back. A later fault of that task is not logged here.
            var result = __item1.OnRaise(pack);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace for the caller.
            throw;
        }
    }

    /// <summary>
    /// Each command getter forwards to __item2 on every read, so repeated reads log repeatedly and
    /// return whatever the wrapped object returns at that moment.
    /// </summary>
    public Eldeza.ProjectExplorer.ViewModels.Commands.INewProjectCommand NewProjectCommand
    {
        get
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectCommandsHolder.get_NewProjectCommand";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item2.NewProjectCommand;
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

    public Eldeza.ProjectExplorer.ViewModels.Commands.ICloseProjectCommand CloseProjectCommand
    {
        get
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectCommandsHolder.get_CloseProjectCommand";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // A null command from the wrapped object is returned as is and logged as an empty
                // ReturnValue.
                var result = __item2.CloseProjectCommand;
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

    public Eldeza.ProjectExplorer.ViewModels.Commands.IBrowseProjectCommand OpenProjectCommand
    {
        get
        {
            const string methodName = "Eldeza.ProjectExplorer.ViewModels.ConcurrentProjectCommandsHolder.get_OpenProjectCommand";
            var arguments = new System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Same steps as the other getters; the logged name differs from the property name
                // only by its get_ prefix.
                var result = __item2.OpenProjectCommand;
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
