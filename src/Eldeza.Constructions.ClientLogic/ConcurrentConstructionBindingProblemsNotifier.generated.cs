/*
 * Two wrappers forward calls to one inner object that must implement the typed subscriber
 * interface, the untyped subscriber interface and IDisposable. Each constructor casts that object
 * to all three, so an object lacking any of them fails at construction. The call logger writes a
 * debug entry before and after forwarding OnRaise or Dispose, with the elapsed milliseconds, or
 * writes a warning and rethrows when the inner call throws. The dispose guard opens a blocker
 * scope around each OnRaise, and on Dispose it waits for open scopes before disposing the inner
 * object. Both classes implement the same interfaces as the object they wrap, so one can wrap the
 * other.
 */
using System.Diagnostics;
using System.Text;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Prisarix.Common.Logging;
using Prisarix.Scaffolding;

namespace Eldeza.Constructions.ClientLogic;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentConstructionBindingProblemsNotifier
    : IDisposable,
        IConcurrentEventSubscriber<
            IDataCacheEntry<ProjectConstructionBindingsOutsideTreeData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber
{
    private readonly IConcurrentEventSubscriber _untypedSubscriber;

    private readonly IConcurrentEventSubscriber<
        IDataCacheEntry<ProjectConstructionBindingsOutsideTreeData>,
        AnyLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy,
        IAnyThreadExecutorStrategy> _subscriber;

    private readonly IDisposable _disposable;
    private readonly ILogger _logger;

    /// <summary>
    /// Null arguments are rejected first; a non-null object missing one of the interfaces throws
    /// InvalidCastException from the casts below.
    /// </summary>
    internal CallLoggerForConcurrentConstructionBindingProblemsNotifier(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _untypedSubscriber = (IConcurrentEventSubscriber)__value;
        _subscriber = (IConcurrentEventSubscriber<
            IDataCacheEntry<ProjectConstructionBindingsOutsideTreeData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy>)__value;
        _disposable = (IDisposable)__value;
    }

    public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        var methodName = "Eldeza.Constructions.ClientLogic.ConcurrentConstructionBindingProblemsNotifier.OnRaise";
        var arguments = new StringBuilder();
        // The pack is written through its own string formatting, so the logged text depends on
        // what EventPack's ToString produces.
        arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The stopwatch stops once the inner OnRaise has returned its Task, so the logged time
            // covers only that synchronous part, not the task's completion.
            var result = _subscriber.OnRaise(pack);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // The bare throw keeps the original stack trace; in this path no "returns" entry is
            // logged.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    public void Dispose()
    {
        var methodName = "Eldeza.Constructions.ClientLogic.ConcurrentConstructionBindingProblemsNotifier.Dispose";
        var arguments = new StringBuilder();
        // Dispose takes no arguments, so the logged arguments text is always empty.
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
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
}

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentConstructionBindingProblemsNotifier
    : IDisposable,
        IConcurrentEventSubscriber<
            IDataCacheEntry<ProjectConstructionBindingsOutsideTreeData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber
{
    private readonly IConcurrentEventSubscriber _untypedSubscriber;

    private readonly IConcurrentEventSubscriber<
        IDataCacheEntry<ProjectConstructionBindingsOutsideTreeData>,
        AnyLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy,
        IAnyThreadExecutorStrategy> _subscriber;

    private readonly IDisposable _disposable;
    private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

    internal GuardFromConcurrentDisposeForConcurrentConstructionBindingProblemsNotifier(object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value);

        _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
        _untypedSubscriber = (IConcurrentEventSubscriber)__value;
        _subscriber = (IConcurrentEventSubscriber<
            IDataCacheEntry<ProjectConstructionBindingsOutsideTreeData>,
            AnyLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy,
            IAnyThreadExecutorStrategy>)__value;
        _disposable = (IDisposable)__value;
    }

    public Task OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
    {
        // The scope is released when the using block exits, which happens as soon as the inner
        // OnRaise hands back its task.
        using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
        {
            return _subscriber.OnRaise(pack);
        }
    }

    public void Dispose()
    {
        // When TryMarkDisposed reports false, this call neither waits nor disposes the inner
        // object, so only a call that gets true goes on.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // Waiting first keeps the inner subscriber from being disposed while an OnRaise is still
        // inside its scope.
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        _disposable.Dispose();
    }
}
