using Prisarix.Common.Logging;

namespace Eldeza.Bim.CacheControllers;

/// <summary>
/// Определяет перехватчик, который записывает в журнал информацию по вызовам методов объектов типа <see cref="global::Eldeza.Bim.CacheControllers.ConcurrentLeaderTemplateRepositoryDescriptionRouterSubscriber" />.
/// </summary>
[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentLeaderTemplateRepositoryDescriptionRouterSubscriber : global::Eldeza.DescriptionRouters.IConcurrentRepositoryDescriptionRouterSubscriber
{
    private readonly global::Eldeza.DescriptionRouters.IConcurrentRepositoryDescriptionRouterSubscriber __item0;
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Инициализирует новый объект типа "Eldeza.Bim.CacheControllers.CallLoggerForConcurrentLeaderTemplateRepositoryDescriptionRouterSubscriber".
    /// </summary>
    /// <param name="__value">Перехватываемый объект.</param>
    /// <param name="logger">Журнал, в который выполняется запись.</param>
    internal CallLoggerForConcurrentLeaderTemplateRepositoryDescriptionRouterSubscriber(global::Eldeza.DescriptionRouters.IConcurrentRepositoryDescriptionRouterSubscriber __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// Выполняет подключение синхронизатора к коллекциям объектов репозитория моделей.
    /// Синхронизатор будет уведомляться об изменении объектов коллекций.
    /// </summary>
    /// <param name="router">Определяет маршрутизатор, предназначенный для подключения синхронизаторов к коллекциям объектов репозитория моделей.</param>
    public void Subscribe(Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router)
    {
        const string __methodName = "Eldeza.Bim.CacheControllers.ConcurrentLeaderTemplateRepositoryDescriptionRouterSubscriber.Subscribe";
        global::System.Text.StringBuilder __parameters = new global::System.Text.StringBuilder();
        __parameters.Append($"Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router = {router} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.Subscribe(router);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Приоритет обработки.
    /// </summary>
    public global::Eldeza.DescriptionRouters.SubscriberPriority Priority
    {
        get
        {
            const string __methodName = "Eldeza.Bim.CacheControllers.ConcurrentLeaderTemplateRepositoryDescriptionRouterSubscriber.get_Priority";
            global::System.Text.StringBuilder __parameters = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.DescriptionRouters.SubscriberPriority __result = __item0.Priority;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
