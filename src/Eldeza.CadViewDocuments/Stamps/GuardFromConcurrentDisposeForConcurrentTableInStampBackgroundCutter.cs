/*
 * Wraps one object that implements the same subscriber interfaces and IDisposable, and makes
 * Dispose wait for OnRaise calls running through this wrapper. Each OnRaise opens a scope from one
 * shared DisposeBlockerScopeManager, forwards the event pack to the matching view of the wrapped
 * object, and closes the scope when it returns. Dispose marks the manager as disposed, waits for
 * all scopes to complete, and only then disposes the wrapped object. The manager is the only state
 * shared between calls, and each wrapper instance creates its own.
 */
namespace Eldeza.CadViewDocuments.Stamps
{
  /// <summary>
  /// <inheritdoc cref="ConcurrentTableInStampBackgroundCutter" path="/summary" />
  /// </summary>
  [System.Diagnostics.DebuggerStepThrough]
  [Eldeza.Interceptors.InterceptorProxyClassAttribute]
  internal sealed class GuardFromConcurrentDisposeForConcurrentTableInStampBackgroundCutter : System.IDisposable, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectTablesInStampsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.TableViewContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
  {
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    // This is the subscriber view for DocumentationRegisterContent entries. Like every __item
    // field, it refers to the same wrapped instance.
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectTablesInStampsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item4;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.TableViewContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item5;
    // Only Dispose calls through this view, and only after the manager has been marked as
    // disposed.
    private readonly System.IDisposable __item6;
    // The manager is created by this class and not shared, so its state covers only calls made
    // through this wrapper. Calls made directly on the wrapped object open no scope and are not
    // waited for.
    private readonly Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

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
      // The scope is opened before forwarding, so a call the manager rejects never reaches the
      // wrapped object. The using block closes the scope on return and on exception alike.
      using (var __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
      {
        // The scope ends as soon as the Task is returned, so it covers only the synchronous part
        // of the handler. Work that continues inside the returned Task holds no scope, so Dispose
        // does not wait for it.
        return __item1.OnRaise(pack);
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
      using (var __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
      {
        // This overload handles ProjectTablesInStampsData entries in the same way. Each overload
        // opens its own scope, so several events handled at once each hold one scope.
        return __item2.OnRaise(pack);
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
      using (var __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
      {
        // This overload handles ReferenceAndAttachedDocumentsRegisterTemplateEntries, and the pack
        // is forwarded unchanged.
        return __item3.OnRaise(pack);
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
      using (var __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
      {
        // This overload handles WorkingDrawingsRegisterTemplateEntries. If the wrapped call
        // throws, the using block still closes the scope before the exception leaves, so a failing
        // handler does not keep Dispose waiting.
        return __item4.OnRaise(pack);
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
      using (var __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
      {
        // This overload handles TableViewContent, the last of the five, and shares the single
        // manager with the other four.
        return __item5.OnRaise(pack);
      }
    }

    /// <summary>
    ///   <inheritdoc cref="ConcurrentTableInStampBackgroundCutter.Dispose" path="/summary" />
    /// </summary>
    public void Dispose()
    {
      // When TryMarkDisposed returns false, this call returns without waiting and without
      // disposing the wrapped object. Both of those steps are left to the call that did mark the
      // manager.
      if (!_disposeBlockerScopeManager.TryMarkDisposed())
      {
        return;
      }
      // The wait comes after the mark and before the inner Dispose, so the wrapped object is
      // disposed only after the open scopes have completed. The calling thread blocks for that
      // time.
      _disposeBlockerScopeManager.WaitForAllScopesToComplete();
      // An exception from the wrapped Dispose reaches the caller after the manager has already
      // been marked. A later Dispose call then takes the early return above instead of retrying.
      __item6.Dispose();
    }

    // Unlike the logging wrapper, this one needs no logger. The wrapped object must implement
    // every interface cast below.
    internal GuardFromConcurrentDisposeForConcurrentTableInStampBackgroundCutter(object __value)
    {
      // This check is needed because casting null to an interface does not throw; without it the
      // casts would succeed and leave every field null.
      Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
      _disposeBlockerScopeManager = new Prisarix.Scaffolding.DisposeBlockerScopeManager();
      // Each cast is checked at run time, so an object missing any interface throws
      // InvalidCastException during construction. The manager has already been created by then,
      // but no instance is returned.
      __item0                     = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
      __item1                     = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationRegisterContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
      __item2                     = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectTablesInStampsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
      __item3                     = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ReferenceAndAttachedDocumentsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
      __item4                     = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.WorkingDrawingsRegisterTemplateEntries>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
      __item5                     = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.TableViewContent>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
      // This IDisposable view is used only by Dispose, after the wait for open scopes.
      __item6                     = (System.IDisposable)__value;
    }
  }
}
