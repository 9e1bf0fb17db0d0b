/*
 * Logs event deliveries to a grip group cache updater. The updater subscribes to property changes
 * of predefined families, product instances and product views, and to invalidation events raised
 * for ConcurrentGripGroupDataCacheUpdater itself. The constructor casts the wrapped object once
 * per subscriber interface. Each OnRaise overload logs the call with its pack, then logs the
 * returned Task with the elapsed time, or logs the exception as a Warning before rethrowing it.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Grips;

/// <summary>
/// The debugger does not stop inside these forwarding methods when stepping.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentGripGroupDataCacheUpdater : IConcurrentEventSubscriber<
    IPredefinedFamily, InstancePropertyChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
  IConcurrentEventSubscriber<
    IProductInstance, InstancePropertyChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
  IConcurrentEventSubscriber<
    IProductView, InstancePropertyChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
  IConcurrentEventSubscriber<ConcurrentGripGroupDataCacheUpdater, InvalidateDataCacheEventArgs,
    ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
  private readonly IConcurrentEventSubscriber __item0;

  private readonly IConcurrentEventSubscriber<ConcurrentGripGroupDataCacheUpdater, InvalidateDataCacheEventArgs,
    ILoopPublishStrategy, IAnyThreadExecutorStrategy> __item1;

  private readonly IConcurrentEventSubscriber<
    IPredefinedFamily, InstancePropertyChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy> __item2;

  private readonly IConcurrentEventSubscriber<
    IProductInstance, InstancePropertyChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy> __item3;

  private readonly IConcurrentEventSubscriber<
    IProductView, InstancePropertyChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy> __item4;

  private readonly ILogger _logger;

  /// <summary>
  /// Every cast must succeed, so an object missing any of the five interfaces makes construction
  /// throw InvalidCastException.
  /// </summary>
  internal CallLoggerForConcurrentGripGroupDataCacheUpdater(object __value, ILogger logger)
  {
    Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
    Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
    _logger = logger;
    __item0 = (IConcurrentEventSubscriber)__value;
    __item1 = (IConcurrentEventSubscriber<ConcurrentGripGroupDataCacheUpdater, InvalidateDataCacheEventArgs,
      ILoopPublishStrategy, IAnyThreadExecutorStrategy>)__value;
    __item2 = (IConcurrentEventSubscriber<
      IPredefinedFamily, InstancePropertyChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>)__value;
    __item3 = (IConcurrentEventSubscriber<
      IProductInstance, InstancePropertyChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>)__value;
    __item4 = (IConcurrentEventSubscriber<
      IProductView, InstancePropertyChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>)__value;
  }

  #region Implementation of IConcurrentEventSubscriber<ConcurrentGripGroupDataCacheUpdater,InvalidateDataCacheEventArgs,ILoopPublishStrategy,IAnyThreadExecutorStrategy>

  public Task OnRaise(EventPack<InvalidateDataCacheEventArgs> pack)
  {
    var methodName =
      $"{typeof(ConcurrentGripGroupDataCacheUpdater).FullName}.{nameof(this.OnRaise)}";
    var arguments = $"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.Implementation.InvalidateDataCacheEventArgs> {nameof(pack)} = {pack} ";
    _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      // Only the synchronous part is timed: the Task is logged and returned as soon as OnRaise
      // hands it back. An exception the Task completes with later does not reach this catch.
      var __result__ = __item1.OnRaise(pack);
      stopwatch.Stop();
      // The logged return value is the Task object itself, not the outcome of handling the event.
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, stopwatch.ElapsedMilliseconds);
      return __result__;
    }
    catch (Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  #endregion

  #region Implementation of IConcurrentEventSubscriber<IPredefinedFamily,InstancePropertyChangedEventArgs,IStraightPublishStrategy,IAnyThreadExecutorStrategy>

  public Task OnRaise(EventPack<InstancePropertyChangedEventArgs> pack)
  {
    var methodName =
      $"{typeof(ConcurrentGripGroupDataCacheUpdater).FullName}.{nameof(this.OnRaise)}";
    var arguments = $"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> {nameof(pack)} = {pack} ";
    _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
    var stopwatch = Stopwatch.StartNew();
    try
    {
      // The three property-change interfaces share this one signature, so family, product instance
      // and view events all land here and are forwarded through __item2 regardless of their
      // source.
      var __result__ = __item2.OnRaise(pack);
      stopwatch.Stop();
      _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result__, stopwatch.ElapsedMilliseconds);
      return __result__;
    }
    catch (Exception exception)
    {
      _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
      throw;
    }
  }

  #endregion
}
