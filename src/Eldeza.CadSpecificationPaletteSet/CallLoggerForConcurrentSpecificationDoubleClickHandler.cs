/*
 * Wraps an object that handles specification click events and forwards each OnRaise call to it,
 * with logging around the call. A Debug entry is written before the call, and another with the
 * returned value and elapsed milliseconds after it. The wrapped object arrives as an untyped
 * object and is cast once in the constructor. An exception from the inner call is logged as a
 * Warning and rethrown, so callers still receive it.
 */
#nullable enable



namespace Eldeza.CadSpecificationPaletteSet;


using Prisarix.Common.Logging;
using System;
using System.Text;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
public sealed class CallLoggerForConcurrentSpecificationDoubleClickHandler : global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpecificationViewData,global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ViewItemClickEventArgs,global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>{
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpecificationViewData,global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ViewItemClickEventArgs,global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentSpecificationDoubleClickHandler(
        object __value,
        ILogger logger)
    {
        // Null checks run before the casts, so a missing value or logger fails with an argument
        // error rather than a cast or null-reference error.
        global::Eldeza.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Eldeza.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        // Both casts throw InvalidCastException when the value lacks the matching interface, so a
        // wrong object fails at construction rather than on the first event.
        __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpecificationViewData,global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ViewItemClickEventArgs,global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
    }

    public System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ViewItemClickEventArgs> pack)
    {
        // The method name is fixed text naming the wrapped handler's method, so log entries read
        // as if they came from the handler itself.
        string __methodName = "Eldeza.CadSpecificationPaletteSet.ConcurrentSpecificationDoubleClickHandler.OnRaise";
        var __arguments = new StringBuilder();

        // The pack is rendered through string interpolation, so its ToString output is logged and
        // a null pack prints as empty text rather than throwing.
        __arguments.Append($"global::Eldeza.EventBroker.EventPack<global::Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ViewItemClickEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        // The stopwatch stops as soon as the inner call hands back its Task. The Task is not
        // awaited, so the elapsed time covers only the synchronous part of the inner call, and the
        // logged return value is the Task object itself.
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

        try
        {
            var __result = __item1.OnRaise(pack);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            // A bare throw rethrows the original exception with its stack trace intact. No return
            // value is logged on this path.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }
}
