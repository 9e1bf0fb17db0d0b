/*
 * Wraps an IConcurrentViewClipReferenceCyclicDependenciesCollector so that its two calls,
 * OnViewChanged and ForgetView, are logged and timed before and after they are forwarded to the
 * wrapped collector. Each call logs a Debug entry with its arguments, runs the wrapped method, and
 * then logs a Debug exit with the elapsed milliseconds. If the call throws, the exception is
 * logged as a Warning and rethrown unchanged.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentViewClipReferenceCyclicDependenciesCollector : Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IConcurrentViewClipReferenceCyclicDependenciesCollector
{
    /// <summary>
    /// Only null checks are done here. No cast is needed because the constructor already takes the
    /// collector interface.
    /// </summary>
    internal CallLoggerForConcurrentViewClipReferenceCyclicDependenciesCollector(Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IConcurrentViewClipReferenceCyclicDependenciesCollector __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }
    /// <summary>
    /// The view set and display name go to the wrapped collector without change. Their log text
    /// comes from ToString, and a null displayName appears as an empty string.
    /// </summary>
    public void OnViewChanged(ViewId viewId, ConstantSet<ViewId> sourceViewIds, string displayName)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesCollector.OnViewChanged";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        argumentString.Append($"Prisarix.Collections.WriteProtected.Constant.Set.ConstantSet<Eldeza.ModelsRepository.DataProvider.ViewId> sourceViewIds = {sourceViewIds} ");
        argumentString.Append($"string displayName = {displayName} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // Any exception from the wrapped collector is caught below, logged as a Warning, and
            // rethrown with its stack trace intact.
            __item0.OnViewChanged(viewId, sourceViewIds, displayName);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Takes a single view id, so the entry log holds only that id. A failure is handled the same
    /// way as in OnViewChanged.
    /// </summary>
    public void ForgetView(ViewId viewId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesCollector.ForgetView";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.ForgetView(viewId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// The collector that receives every forwarded call. It is readonly, so it stays the same for
    /// the wrapper's lifetime.
    /// </summary>
    private readonly Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IConcurrentViewClipReferenceCyclicDependenciesCollector __item0;
    private readonly ILogger _logger;
}
