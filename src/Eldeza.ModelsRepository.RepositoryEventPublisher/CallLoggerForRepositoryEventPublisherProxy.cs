/*
 * Logs calls to the publisher proxy that callers use to publish repository events and to open
 * collecting or skipping scopes, forwarding each call to one wrapped object cast to both
 * interfaces. The three publish methods go through __item0 and return nothing, so only the entry
 * line and elapsed time are logged. CollectEvents and SkipEvents go through __item1 and log the
 * controller they return. On any exception the wrapper logs a Warning with the exception and
 * rethrows it unchanged, so the wrapped object's failures reach callers exactly as they would
 * without the logger.
 */
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess.EventPublisher;
using Eldeza.ModelsRepository.RepositoryEventPublisher.CollectEvents;
using Eldeza.ModelsRepository.RepositoryEventPublisher.SkipEvents;
using Guard;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.RepositoryEventPublisher;

#region RepositoryEventPublisherProxy

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForRepositoryEventPublisherProxy : IRepositoryEventPublisher, IRepositoryEventPublisherController
{
    private readonly IRepositoryEventPublisher __item0;
    private readonly IRepositoryEventPublisherController __item1;
    private readonly ILogger _logger;

    internal CallLoggerForRepositoryEventPublisherProxy(object __value, ILogger logger)
    {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        // Casting to both interfaces here means a wrong object fails at construction with
        // InvalidCastException instead of at its first forwarded call.
        __item0 = (IRepositoryEventPublisher)__value;
        __item1 = (IRepositoryEventPublisherController)__value;
    }

    public void PublishChanges(ReadOnlyList<ChangeDescription> changeDescriptions)
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisherProxy.PublishChanges";
        var __arguments = new StringBuilder();
        // The change list is described by a fixed literal, never by its contents, because the text
        // is built without touching the argument.
        __arguments.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.DataProvider.ChangeDescription> changeDescriptions = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // The list passes through without a check here; validating it is left to the wrapped
            // object, which for RepositoryEventPublisherProxy rejects an uninitialized list.
            __item0.PublishChanges(changeDescriptions);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public void PublishVCSChanged()
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisherProxy.PublishVCSChanged";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.PublishVCSChanged();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public void PublishLocalChangesListChanged()
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisherProxy.PublishLocalChangesListChanged";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.PublishLocalChangesListChanged();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public IRepositoryEventPublisherCollectingEventsController CollectEvents()
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisherProxy.CollectEvents";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // When the wrapped object is RepositoryEventPublisherProxy, each call pushes a new
            // decorator onto the stack, so the time logged here includes creating that decorator
            // through its factory.
            var __returnValue = __item1.CollectEvents();
            stopwatch.Stop();
            // The controller is logged and returned as is; it is not wrapped by this logger, so
            // later calls on it, including its disposal, produce no log lines here.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    public IRepositoryEventPublisherSkippingEventsController SkipEvents()
    {
        const string __methodName = "Eldeza.ModelsRepository.RepositoryEventPublisher.RepositoryEventPublisherProxy.SkipEvents";
        var __arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try
        {
            // SkipEvents follows the same path as CollectEvents, differing only in the controller
            // type it returns.
            var __returnValue = __item1.SkipEvents();
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }
}
#endregion
