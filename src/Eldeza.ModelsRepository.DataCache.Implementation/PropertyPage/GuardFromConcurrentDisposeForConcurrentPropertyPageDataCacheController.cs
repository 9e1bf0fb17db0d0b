/*
 * Wraps the same controller so that disposal does not overlap a call being forwarded to it. Each
 * event or controller call first begins a scope from a manager owned by this instance, then
 * forwards to the wrapped object. The scope ends when the using block exits, whether the call
 * returns or throws. Dispose marks the manager as disposed and returns at once if that marking
 * fails; otherwise it waits for open scopes and then disposes the wrapped object. The manager is
 * the only shared state, so every call and Dispose coordinate through it.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class GuardFromConcurrentDisposeForConcurrentPropertyPageDataCacheController : global::System.IDisposable, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Views.IProductView, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.IConcurrentPropertyPageDataCacheController
    {
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item4;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Views.IProductView, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item5;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item6;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.IConcurrentPropertyPageDataCacheController __item7;
        private readonly global::System.IDisposable __item8;
        // Created fresh for each instance, so its state is not shared with any other wrapper, even
        // one layered around this one.
        private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;
        // Takes no logger. The wrapped object must implement every interface cast below, or
        // construction throws InvalidCastException before any field is usable.
        internal GuardFromConcurrentDisposeForConcurrentPropertyPageDataCacheController(object __value)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            _disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();
            // The same casts and the same field-to-interface mapping as in the logging wrapper, so
            // each method forwards to the same inner member in both wrappers.
            __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.ICustomFamilyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IRepositoryPropertyDescription, global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item4 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Products.IProductInstance, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item5 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Views.IProductView, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item6 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item7 = (global::Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage.IConcurrentPropertyPageDataCacheController)__value;
            __item8 = (global::System.IDisposable)__value;
        }

        // If BeginDisposeBlockerScopeOrThrow throws, the exception leaves before the using body
        // runs, so the inner call is never made.
        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemChangedEventArgs> pack)
        {
             // The scope ends when this method returns the Task, not when the Task completes.
             // Asynchronous work the inner OnRaise continues after returning runs outside the
             // scope, so Dispose's wait does not cover it.
             using (global::Prisarix.Scaffolding.DisposeBlockerScope __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
             {
                 return __item1.OnRaise(pack);
            }
        }

        // One method serves the IFamily, IProductInstance and IProductView subscriptions, all
        // forwarded through __item2 inside a scope.
        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
        {
             using (global::Prisarix.Scaffolding.DisposeBlockerScope __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
             {
                 return __item2.OnRaise(pack);
            }
        }

        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.PropertyChangedEventArgs> pack)
        {
             using (global::Prisarix.Scaffolding.DisposeBlockerScope __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
             {
                 return __item3.OnRaise(pack);
            }
        }

        // Forwarded through __item6. As with the other Task-returning overloads, the scope covers
        // only the synchronous part of the call.
        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsChangedEventArgs> pack)
        {
             using (global::Prisarix.Scaffolding.DisposeBlockerScope __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
             {
                 return __item6.OnRaise(pack);
            }
        }

        public void OnFamilyCompositionAdded(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemAddedEventArgs> pack)
        {
             using (global::Prisarix.Scaffolding.DisposeBlockerScope __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
             {
                 // This call is synchronous, so the scope stays open for the whole inner call. The
                 // same holds for OnFamilyCompositionRemoved below.
                 __item7.OnFamilyCompositionAdded(pack);
            }
        }

        public void OnFamilyCompositionRemoved(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.ReferenceCollectionFieldItemRemovedEventArgs> pack)
        {
             using (global::Prisarix.Scaffolding.DisposeBlockerScope __disposeBlockerScope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
             {
                 __item7.OnFamilyCompositionRemoved(pack);
            }
        }

        // Unlike the forwarded calls, Dispose begins no scope of its own; it coordinates with them
        // only through the manager's disposed mark and its wait.
        public void Dispose()
        {
             // Marking comes before waiting, so calls that try to begin a scope after this point
             // are turned away while the wait runs. A false result returns at once, without
             // waiting or disposing, so a repeated call does not dispose the wrapped object again.
             if(!_disposeBlockerScopeManager.TryMarkDisposed())
            {
                 return;
            }
             // Blocks the calling thread until scopes that are already open have ended, so the
             // wrapped object is not disposed in the middle of a running synchronous call.
             _disposeBlockerScopeManager.WaitForAllScopesToComplete();
             // Runs only after the wait, and no scope wraps it. An exception from the inner
             // Dispose propagates with the manager already marked, so a later Dispose returns
             // early and does not retry.
             __item8.Dispose();
        }
    }
}
