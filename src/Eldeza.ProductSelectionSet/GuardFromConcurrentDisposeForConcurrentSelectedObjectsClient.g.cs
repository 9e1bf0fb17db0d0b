#nullable enable
namespace Eldeza.ProductSelectionSet
{
/// <summary>
/// Thread-safe wrapper for <see cref="ConcurrentSelectedObjectsClient" />
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
public sealed class GuardFromConcurrentDisposeForConcurrentSelectedObjectsClient : System.IAsyncDisposable, Eldeza.ProductSelectionSet.IConcurrentSelectedObjectsClient, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IPropertiesOrderData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
{
    private readonly System.IAsyncDisposable __item0;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item1;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IPropertiesOrderData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
    private readonly Eldeza.ProductSelectionSet.IConcurrentSelectedObjectsClient __item4;
    private readonly Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

    internal GuardFromConcurrentDisposeForConcurrentSelectedObjectsClient(object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

        _disposeBlockerScopeManager = new Prisarix.Scaffolding.DisposeBlockerScopeManager();

        __item0 = (System.IAsyncDisposable)__value;
        __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item2 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IPropertiesOrderData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item3 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item4 = (Eldeza.ProductSelectionSet.IConcurrentSelectedObjectsClient)__value;
    }

    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IPropertiesOrderData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
    {
        void SubscribeOnEndOfTask(
            System.Threading.Tasks.Task task,
            Prisarix.Scaffolding.DisposeBlockerScope scope)
        {
            task.ContinueWith(
                completedTask =>
                {
                    scope.Dispose();
                },
                System.Threading.CancellationToken.None,
                System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously,
                System.Threading.Tasks.TaskScheduler.Default);
        }

        var scope_1 = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();

        var task_2 = __item2.OnRaise(pack);
        if (task_2 != null)
        {
            SubscribeOnEndOfTask(task_2, scope_1);
        }

        return task_2;
    }

    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
    {
        void SubscribeOnEndOfTask(
            System.Threading.Tasks.Task task,
            Prisarix.Scaffolding.DisposeBlockerScope scope)
        {
            task.ContinueWith(
                completedTask =>
                {
                    scope.Dispose();
                },
                System.Threading.CancellationToken.None,
                System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously,
                System.Threading.Tasks.TaskScheduler.Default);
        }

        var scope_1 = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();

        var task_2 = __item3.OnRaise(pack);
        if (task_2 != null)
        {
            SubscribeOnEndOfTask(task_2, scope_1);
        }

        return task_2;
    }

    public async System.Threading.Tasks.ValueTask DisposeAsync()
    {
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        await _disposeBlockerScopeManager.WaitForAllScopesToCompleteAsync().ConfigureAwait(false);
        await __item0.DisposeAsync().ConfigureAwait(false);
    }

    public System.Threading.Tasks.Task SetObjectsToMonitorAsync(System.Collections.Generic.IReadOnlyCollection<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectionSetTuple> selectionSetTuples)
    {
        void SubscribeOnEndOfTask(
            System.Threading.Tasks.Task task,
            Prisarix.Scaffolding.DisposeBlockerScope scope)
        {
            task.ContinueWith(
                completedTask =>
                {
                    scope.Dispose();
                },
                System.Threading.CancellationToken.None,
                System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously,
                System.Threading.Tasks.TaskScheduler.Default);
        }

        var scope_1 = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();

        var task_2 = __item4.SetObjectsToMonitorAsync(selectionSetTuples);
        if (task_2 != null)
        {
            SubscribeOnEndOfTask(task_2, scope_1);
        }

        return task_2;
    }

    public System.Threading.Tasks.Task SetObjectToMonitorAsync(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        var scope_1 = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();

        var task_2 = __item4.SetObjectToMonitorAsync(id);
        if (task_2 != null)
        {
            task_2.ContinueWith(
                completedTask =>
                {
                    scope_1.Dispose();
                },
                System.Threading.CancellationToken.None,
                System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously,
                System.Threading.Tasks.TaskScheduler.Default);
        }

        return task_2;
    }

    public System.Collections.Generic.IReadOnlySet<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectionSetTuple> CurrentSelectionSetTuples
    {
        get
        {
            using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return __item4.CurrentSelectionSetTuples;
            }
        }
    }

    public Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData CurrentData
    {
        get
        {
            using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return __item4.CurrentData;
            }
        }
    }

    public Eldeza.AsyncEx.AsyncEvent<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> SelectedObjectsDataChanged
    {
        get
        {
            using (_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return __item4.SelectedObjectsDataChanged;
            }
        }
    }
} // class GuardFromConcurrentDisposeForConcurrentSelectedObjectsClient
} // namespace Eldeza.ProductSelectionSet
#nullable restore
