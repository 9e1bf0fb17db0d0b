#nullable enable
namespace Eldeza.ProductSelectionSet
{
/// <summary>
/// Debug-logging wrapper for <see cref="ConcurrentSelectedObjectsClient" />
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
public sealed class CallLoggerForConcurrentSelectedObjectsClient : System.IAsyncDisposable, Eldeza.ProductSelectionSet.IConcurrentSelectedObjectsClient, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IPropertiesOrderData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
{
    private readonly System.IAsyncDisposable __item0;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item1;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IPropertiesOrderData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
    private readonly Eldeza.ProductSelectionSet.IConcurrentSelectedObjectsClient __item4;
    private readonly Prisarix.Common.Logging.ILogger _logger;

    internal CallLoggerForConcurrentSelectedObjectsClient(
        object __value,
        Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;

        __item0 = (System.IAsyncDisposable)__value;
        __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item2 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IPropertiesOrderData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item3 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item4 = (Eldeza.ProductSelectionSet.IConcurrentSelectedObjectsClient)__value;
    }

    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IPropertiesOrderData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
    {
        const string methodName = "Eldeza.ProductSelectionSet.ConcurrentSelectedObjectsClient.OnRaise";

        void SubscribeOnEndOfTask(
            System.Threading.Tasks.Task task,
            string methodName,
            System.Diagnostics.Stopwatch stopwatch)
        {
            task.ContinueWith(
                completedTask =>
                {
                    stopwatch.Stop();

                    if (completedTask.IsCanceled)
                    {
                        Prisarix.Common.Logging.LoggerExtensions.Debug(
                            _logger,
                            "{MethodName} was canceled after {ElapsedTime} ms",
                            methodName,
                            stopwatch.ElapsedMilliseconds);
                    }
                    else if (completedTask.IsFaulted)
                    {
                        Prisarix.Common.Logging.LoggerExtensions.Warning(
                            _logger,
                            "{MethodName} throws {@Exception}",
                            methodName,
                            completedTask.Exception);
                    }
                    else
                    {
                        Prisarix.Common.Logging.LoggerExtensions.Debug(
                            _logger,
                            "{MethodName} returns for {ElapsedTime} ms",
                            methodName,
                            stopwatch.ElapsedMilliseconds);
                    }
                },
                System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously);
        }

        var stringBuilder_1 = new System.Text.StringBuilder();
        stringBuilder_1.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");

        Prisarix.Common.Logging.LoggerExtensions.Debug(
            _logger,
            "{MethodName} is called {Arguments}",
            methodName,
            stringBuilder_1.ToString());

        var stopwatch_2 = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var task_3 = __item2.OnRaise(pack);
            if (task_3 != null)
            {
                SubscribeOnEndOfTask(task_3, methodName, stopwatch_2);
            }
            else
            {
                Prisarix.Common.Logging.LoggerExtensions.Error(
                    _logger,
                    "{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?",
                    methodName);
            }

            return task_3;
        }
        catch (System.Exception exception_5)
        {
            Prisarix.Common.Logging.LoggerExtensions.Error(
                _logger,
                "{MethodName} throws {@Exception}",
                methodName,
                exception_5);

            throw;
        }
    }

    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
    {
        const string methodName = "Eldeza.ProductSelectionSet.ConcurrentSelectedObjectsClient.OnRaise";

        void SubscribeOnEndOfTask(
            System.Threading.Tasks.Task task,
            string methodName,
            System.Diagnostics.Stopwatch stopwatch)
        {
            task.ContinueWith(
                completedTask =>
                {
                    stopwatch.Stop();

                    if (completedTask.IsCanceled)
                    {
                        Prisarix.Common.Logging.LoggerExtensions.Debug(
                            _logger,
                            "{MethodName} was canceled after {ElapsedTime} ms",
                            methodName,
                            stopwatch.ElapsedMilliseconds);
                    }
                    else if (completedTask.IsFaulted)
                    {
                        Prisarix.Common.Logging.LoggerExtensions.Warning(
                            _logger,
                            "{MethodName} throws {@Exception}",
                            methodName,
                            completedTask.Exception);
                    }
                    else
                    {
                        Prisarix.Common.Logging.LoggerExtensions.Debug(
                            _logger,
                            "{MethodName} returns for {ElapsedTime} ms",
                            methodName,
                            stopwatch.ElapsedMilliseconds);
                    }
                },
                System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously);
        }

        var stringBuilder_1 = new System.Text.StringBuilder();
        stringBuilder_1.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");

        Prisarix.Common.Logging.LoggerExtensions.Debug(
            _logger,
            "{MethodName} is called {Arguments}",
            methodName,
            stringBuilder_1.ToString());

        var stopwatch_2 = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var task_3 = __item3.OnRaise(pack);
            if (task_3 != null)
            {
                SubscribeOnEndOfTask(task_3, methodName, stopwatch_2);
            }
            else
            {
                Prisarix.Common.Logging.LoggerExtensions.Error(
                    _logger,
                    "{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?",
                    methodName);
            }

            return task_3;
        }
        catch (System.Exception exception_5)
        {
            Prisarix.Common.Logging.LoggerExtensions.Error(
                _logger,
                "{MethodName} throws {@Exception}",
                methodName,
                exception_5);

            throw;
        }
    }

    public async System.Threading.Tasks.ValueTask DisposeAsync()
    {
        const string methodName = "Eldeza.ProductSelectionSet.ConcurrentSelectedObjectsClient.DisposeAsync";

        var stringBuilder = new System.Text.StringBuilder();

        Prisarix.Common.Logging.LoggerExtensions.Debug(
            _logger,
            "{MethodName} is called {Arguments}",
            methodName,
            stringBuilder.ToString());

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            await __item0.DisposeAsync().ConfigureAwait(false);
            stopwatch.Stop();

            Prisarix.Common.Logging.LoggerExtensions.Debug(
                _logger,
                "{MethodName} returns for {ElapsedTime} ms",
                methodName,
                stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception exception)
        {
            Prisarix.Common.Logging.LoggerExtensions.Warning(
                _logger,
                "{MethodName} throws {@Exception}",
                methodName,
                exception);

            throw;
        }
    }

    public System.Threading.Tasks.Task SetObjectsToMonitorAsync(System.Collections.Generic.IReadOnlyCollection<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectionSetTuple> selectionSetTuples)
    {
        const string methodName = "Eldeza.ProductSelectionSet.ConcurrentSelectedObjectsClient.SetObjectsToMonitorAsync";

        void SubscribeOnEndOfTask(
            System.Threading.Tasks.Task task,
            string methodName,
            System.Diagnostics.Stopwatch stopwatch)
        {
            task.ContinueWith(
                completedTask =>
                {
                    stopwatch.Stop();

                    if (completedTask.IsCanceled)
                    {
                        Prisarix.Common.Logging.LoggerExtensions.Debug(
                            _logger,
                            "{MethodName} was canceled after {ElapsedTime} ms",
                            methodName,
                            stopwatch.ElapsedMilliseconds);
                    }
                    else if (completedTask.IsFaulted)
                    {
                        Prisarix.Common.Logging.LoggerExtensions.Warning(
                            _logger,
                            "{MethodName} throws {@Exception}",
                            methodName,
                            completedTask.Exception);
                    }
                    else
                    {
                        Prisarix.Common.Logging.LoggerExtensions.Debug(
                            _logger,
                            "{MethodName} returns for {ElapsedTime} ms",
                            methodName,
                            stopwatch.ElapsedMilliseconds);
                    }
                },
                System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously);
        }

        var stringBuilder_1 = new System.Text.StringBuilder();
        stringBuilder_1.Append($"System.Collections.Generic.IReadOnlyCollection<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectionSetTuple> selectionSetTuples = {selectionSetTuples} ");

        Prisarix.Common.Logging.LoggerExtensions.Debug(
            _logger,
            "{MethodName} is called {Arguments}",
            methodName,
            stringBuilder_1.ToString());

        var stopwatch_2 = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var task_3 = __item4.SetObjectsToMonitorAsync(selectionSetTuples);
            if (task_3 != null)
            {
                SubscribeOnEndOfTask(task_3, methodName, stopwatch_2);
            }
            else
            {
                Prisarix.Common.Logging.LoggerExtensions.Error(
                    _logger,
                    "{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?",
                    methodName);
            }

            return task_3;
        }
        catch (System.Exception exception_5)
        {
            Prisarix.Common.Logging.LoggerExtensions.Error(
                _logger,
                "{MethodName} throws {@Exception}",
                methodName,
                exception_5);

            throw;
        }
    }

    public System.Threading.Tasks.Task SetObjectToMonitorAsync(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        const string methodName = "Eldeza.ProductSelectionSet.ConcurrentSelectedObjectsClient.SetObjectToMonitorAsync";

        var stringBuilder_1 = new System.Text.StringBuilder();
        stringBuilder_1.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

        Prisarix.Common.Logging.LoggerExtensions.Debug(
            _logger,
            "{MethodName} is called {Arguments}",
            methodName,
            stringBuilder_1.ToString());

        var stopwatch_2 = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var task_3 = __item4.SetObjectToMonitorAsync(id);
            stopwatch_2.Stop();

            Prisarix.Common.Logging.LoggerExtensions.Debug(
                _logger,
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                task_3,
                stopwatch_2.ElapsedMilliseconds);

            return task_3;
        }
        catch (System.Exception exception_4)
        {
            Prisarix.Common.Logging.LoggerExtensions.Warning(
                _logger,
                "{MethodName} throws {@Exception}",
                methodName,
                exception_4);

            throw;
        }
    }

    public System.Collections.Generic.IReadOnlySet<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectionSetTuple> CurrentSelectionSetTuples
    {
        get
        {
            const string methodName = "Eldeza.ProductSelectionSet.ConcurrentSelectedObjectsClient.get_CurrentSelectionSetTuples";

            var stringBuilder = new System.Text.StringBuilder();

            Prisarix.Common.Logging.LoggerExtensions.Debug(
                _logger,
                "{MethodName} is called {Arguments}",
                methodName,
                stringBuilder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var value_1 = __item4.CurrentSelectionSetTuples;
                stopwatch.Stop();

                Prisarix.Common.Logging.LoggerExtensions.Debug(
                    _logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    value_1,
                    stopwatch.ElapsedMilliseconds);

                return value_1;
            }
            catch (System.Exception exception)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(
                    _logger,
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                throw;
            }
        }
    }

    public Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData CurrentData
    {
        get
        {
            const string methodName = "Eldeza.ProductSelectionSet.ConcurrentSelectedObjectsClient.get_CurrentData";

            var stringBuilder = new System.Text.StringBuilder();

            Prisarix.Common.Logging.LoggerExtensions.Debug(
                _logger,
                "{MethodName} is called {Arguments}",
                methodName,
                stringBuilder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var value_1 = __item4.CurrentData;
                stopwatch.Stop();

                Prisarix.Common.Logging.LoggerExtensions.Debug(
                    _logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    value_1,
                    stopwatch.ElapsedMilliseconds);

                return value_1;
            }
            catch (System.Exception exception)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(
                    _logger,
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                throw;
            }
        }
    }

    public Eldeza.AsyncEx.AsyncEvent<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> SelectedObjectsDataChanged
    {
        get
        {
            const string methodName = "Eldeza.ProductSelectionSet.ConcurrentSelectedObjectsClient.get_SelectedObjectsDataChanged";

            var stringBuilder = new System.Text.StringBuilder();

            Prisarix.Common.Logging.LoggerExtensions.Debug(
                _logger,
                "{MethodName} is called {Arguments}",
                methodName,
                stringBuilder.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var value_1 = __item4.SelectedObjectsDataChanged;
                stopwatch.Stop();

                Prisarix.Common.Logging.LoggerExtensions.Debug(
                    _logger,
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    value_1,
                    stopwatch.ElapsedMilliseconds);

                return value_1;
            }
            catch (System.Exception exception)
            {
                Prisarix.Common.Logging.LoggerExtensions.Warning(
                    _logger,
                    "{MethodName} throws {@Exception}",
                    methodName,
                    exception);

                throw;
            }
        }
    }
} // class CallLoggerForConcurrentSelectedObjectsClient
} // namespace Eldeza.ProductSelectionSet
#nullable restore
