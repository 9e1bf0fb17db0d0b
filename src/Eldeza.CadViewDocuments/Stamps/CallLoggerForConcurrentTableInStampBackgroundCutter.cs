/*
 * Wraps one object that implements a non-generic and five generic event-subscriber interfaces plus
 * IDisposable, and logs every call made through them. The constructor casts the single wrapped
 * object to each interface and keeps each view in its own field. Each explicit OnRaise forwards to
 * the view for its own interface, and Dispose forwards to the disposable view. Every forwarding
 * method follows the same sequence: a Debug entry with the method name and arguments, then a timed
 * call to the wrapped object. On success it writes a Debug entry with the result and the elapsed
 * milliseconds; if the call throws, it writes a Warning entry and rethrows. Nothing changes
 * between calls, and the logger and the wrapped object are the only shared state.
 */
using Prisarix.Common.Logging;

namespace Eldeza.CadViewDocuments.Stamps
{
  /// <summary>
  /// <inheritdoc cref="ConcurrentTableInStampBackgroundCutter" path="/summary" />
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [Eldeza.Interceptors.InterceptorProxyClassAttribute]
  internal sealed class CallLoggerForConcurrentTableInStampBackgroundCutter : System.IDisposable, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectTablesInStampsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.TableViewContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
  {
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    // This refers to the same object as every other __item field, seen through the subscriber
    // interface for DocumentationRegisterContent entries. Only the matching explicit OnRaise below
    // calls through it.
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectTablesInStampsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item4;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.TableViewContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item5;
    // This is the disposable view of the wrapped object, and Dispose forwards to it, so disposing
    // this proxy also disposes the wrapped instance.
    private readonly System.IDisposable __item6;
    // This logger receives every entry written by this class. It is set once in the constructor
    // after the null check, so it is never null inside the forwarding methods.
    private readonly ILogger _logger;

    /// <summary>
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/summary" />
    /// </summary>
    /// <param name="pack">
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/param[@name='pack']" />
    /// </param>
    /// <returns>
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/returns" />
    /// </returns>
    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
      // The logged name is that of the wrapped class, not this proxy, so entries read as if the
      // wrapped class had been called directly. All five OnRaise overloads log the same name, so
      // the log does not show which cache entry type the event was for.
      const            string        __methodName = "Eldeza.CadViewDocuments.Stamps.ConcurrentTableInStampBackgroundCutter.OnRaise";
      System.Text.StringBuilder __arguments  = new();
      // Interpolation formats pack through its ToString, prefixed with the parameter's full type
      // name and followed by a trailing space. The builder is created fresh on each call, so
      // concurrent calls on different threads never share it.
      __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
      // This entry is written before the wrapped call starts. An entry with no matching return or
      // Warning entry marks a call that has not returned yet.
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
      // The stopwatch starts after the entry log is written, so the cost of that logging is not
      // counted in the elapsed time.
      var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // OnRaise returns a Task, so the measured time covers only the work done before the Task
        // is handed back, not its completion. An exception that faults the returned Task, instead
        // of being thrown synchronously, never reaches the catch block below.
        var __returnValue = __item1.OnRaise(pack);
        // The stopwatch stops before the second log entry, so the cost of writing that entry is
        // excluded as well.
        __stopwatch.Stop();
        // The Task object itself is passed to the log as the return value, not any result it later
        // produces.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (System.Exception __ex)
      {
        // Only exceptions thrown synchronously by the wrapped call arrive here. They are logged at
        // Warning level together with the method name.
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
        // A bare throw keeps the original stack trace, so callers see the exception exactly as the
        // wrapped subscriber raised it. In this case no second Debug entry and no elapsed time are
        // written.
        throw;
      }
    }

    /// <summary>
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/summary" />
    /// </summary>
    /// <param name="pack">
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/param[@name='pack']" />
    /// </param>
    /// <returns>
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/returns" />
    /// </returns>
    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectTablesInStampsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
      const            string        __methodName = "Eldeza.CadViewDocuments.Stamps.ConcurrentTableInStampBackgroundCutter.OnRaise";
      System.Text.StringBuilder __arguments  = new();
      __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
      var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // This overload forwards to the ProjectTablesInStampsData view, with logging identical to
        // the first overload. A change to the logging sequence has to be repeated in all five
        // overloads to keep the log consistent.
        var __returnValue = __item2.OnRaise(pack);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (System.Exception __ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
        throw;
      }
    }

    /// <summary>
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/summary" />
    /// </summary>
    /// <param name="pack">
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/param[@name='pack']" />
    /// </param>
    /// <returns>
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/returns" />
    /// </returns>
    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
      const            string        __methodName = "Eldeza.CadViewDocuments.Stamps.ConcurrentTableInStampBackgroundCutter.OnRaise";
      System.Text.StringBuilder __arguments  = new();
      __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
      var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // This overload forwards to the ReferenceAndAttachedDocumentsRegisterTemplateEntries view.
        // The pack is passed on unchanged; the proxy only reads it to build the argument text.
        var __returnValue = __item3.OnRaise(pack);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (System.Exception __ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
        throw;
      }
    }

    /// <summary>
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/summary" />
    /// </summary>
    /// <param name="pack">
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/param[@name='pack']" />
    /// </param>
    /// <returns>
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/returns" />
    /// </returns>
    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
      const            string        __methodName = "Eldeza.CadViewDocuments.Stamps.ConcurrentTableInStampBackgroundCutter.OnRaise";
      System.Text.StringBuilder __arguments  = new();
      __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
      var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // This overload forwards to the WorkingDrawingsRegisterTemplateEntries view. As in every
        // overload, the elapsed time is logged only on success, so a failing call leaves just the
        // Warning entry.
        var __returnValue = __item4.OnRaise(pack);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (System.Exception __ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
        throw;
      }
    }

    /// <summary>
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/summary" />
    /// </summary>
    /// <param name="pack">
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/param[@name='pack']" />
    /// </param>
    /// <returns>
    ///   <inheritdoc cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TEventSourceKey,TEventParams,TPublicationStrategy,TExecutionThreadStrategy}.OnRaise(Eldeza.EventBroker.EventPack{TEventParams})" path="/returns" />
    /// </returns>
    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.TableViewContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
      const            string        __methodName = "Eldeza.CadViewDocuments.Stamps.ConcurrentTableInStampBackgroundCutter.OnRaise";
      System.Text.StringBuilder __arguments  = new();
      __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
      var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // This overload forwards to the TableViewContent view, the last of the five subscriber
        // interfaces that have an OnRaise here.
        var __returnValue = __item5.OnRaise(pack);
        __stopwatch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
        return __returnValue;
      }
      catch (System.Exception __ex)
      {
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
        throw;
      }
    }

    /// <summary>
    ///   <inheritdoc cref="ConcurrentTableInStampBackgroundCutter.Dispose" path="/summary" />
    /// </summary>
    public void Dispose()
    {
      const            string        __methodName = "Eldeza.CadViewDocuments.Stamps.ConcurrentTableInStampBackgroundCutter.Dispose";
      System.Text.StringBuilder __arguments  = new();
      // Dispose has no parameters, so nothing is appended to the builder and the entry log shows
      // an empty argument list.
      _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
      var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
      try
      {
        // Only the wrapped object is disposed, since this proxy holds nothing else that needs
        // releasing.
        __item6.Dispose();
        __stopwatch.Stop();
        // Dispose returns void, so unlike the OnRaise overloads this entry carries only the
        // elapsed time.
        _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
      }
      catch (System.Exception __ex)
      {
        // A failure in the wrapped Dispose is logged here and rethrown, so the caller still sees
        // it.
        _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
        throw;
      }
    }

    // The wrapped object is taken as a plain object so that one instance can back every interface.
    // The caller must pass an object that implements all of them.
    internal CallLoggerForConcurrentTableInStampBackgroundCutter(object __value, ILogger logger)
    {
      // These checks are needed because casting null to an interface does not throw; without them
      // every field would silently be null. Both arguments are checked before any field is set.
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
      _logger = logger;
      // Each cast is checked at run time and throws InvalidCastException if the wrapped object
      // lacks that interface. A mismatched object therefore fails during construction rather than
      // at the first event, and every field ends up referring to the same instance.
      __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
      __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
      __item2 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectTablesInStampsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
      __item3 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
      __item4 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
      __item5 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.TableViewContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
      // The disposable view is cast last, so an object that is not IDisposable fails here, after
      // all the subscriber casts have succeeded.
      __item6 = (System.IDisposable)__value;
    }
  }
}
