/*
 * Wraps one controller object in a proxy that logs every call it forwards. The constructor casts
 * that object once to each interface the proxy exposes and keeps each view in its own field. Each
 * member then follows the same steps. It writes the method name and formatted arguments at Debug
 * level and starts a stopwatch. It forwards to the matching field and logs the result with the
 * elapsed milliseconds. On an exception it logs a Warning and rethrows. The proxy keeps no state
 * besides those fields and the logger, so calls can arrive in any order.
 */
using Eldeza.DwgViewLayoutTemplate;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Extensions;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;

/// <summary>
/// The proxy implements the same interfaces as the wrapped object, so callers can hold it in place
/// of that object without knowing calls are being logged.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClass]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentDrawingDataByDwgViewTemplateCacheController : IConcurrentDrawingDataByDwgViewTemplateCacheController,
    global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Views.IProductView, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
    global::Eldeza.EventBroker.IConcurrentEventSubscriber,
    global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
    global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
    global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IInstanceWithEveryFamily>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
    global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
    global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer
{
    // Each of these fields refers to the same object, the constructor's argument. Each is typed as
    // one interface, so every forwarding member calls through the field whose type matches the
    // interface it implements.
    private readonly IConcurrentDrawingDataByDwgViewTemplateCacheController __item0;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item1;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IInstanceWithEveryFamily>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item4;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item5;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Views.IProductView, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item6;
    private readonly global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer __item7;
    // This is the only logger used. Every member writes its Debug and Warning lines to it.
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    // The parameter is typed as object because one instance must fit eight interface types. The
    // casts below check at construction time that it really implements all of them.
    internal CallLoggerForConcurrentDrawingDataByDwgViewTemplateCacheController(object __value, global::Prisarix.Common.Logging.ILogger logger) : base()
    {
        // Both null checks run before any cast or assignment, so a null argument fails here rather
        // than as a later NullReferenceException inside a forwarded call.
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value);
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // These are direct casts rather than as casts. If the object lacks any one of the
        // interfaces, an InvalidCastException leaves the constructor and no half-initialised proxy
        // exists.
        __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDrawingDataByDwgViewTemplateCacheController)__value;
        __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item3 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IInstanceWithEveryFamily>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item4 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item5 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item6 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Views.IProductView, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item7 = (global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer)__value;
    }

    // OnRaise is implemented explicitly because five interfaces declare a method with this name.
    // Two of them even share the EventPack<TopLevelDataCacheChangedEventArgs> parameter type, so
    // only the interface qualifier tells them apart. The method can be reached only through a
    // reference of this interface type.
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.DwgViewLayoutTemplate.ViewDesignTemplate>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
    {
        // The logged name is the wrapped controller's method name, not this proxy's. All five
        // OnRaise members log the same string, so log lines are told apart only by the argument
        // text.
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheController.OnRaise";
        var __argsBuilder = new global::System.Text.StringBuilder();
        // The interpolation calls ToString on the pack, so the log shows whatever that type
        // renders. The text is built before Debug is called, so this formatting runs on every call
        // whatever level the logger is set to.
        __argsBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
        // MethodName and Arguments are named placeholders in a message template. The values are
        // passed separately and are not spliced into the message text.
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
        // The stopwatch starts after the "is called" line is written, so the time spent formatting
        // and logging the arguments is not counted.
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The wrapped handler returns a Task, and the proxy returns that same Task. The
            // stopwatch therefore times only how long the call takes to hand back the Task, not
            // how long the work inside it takes. An exception stored in the returned Task reaches
            // the caller without passing through the catch below.
            var __returnValue = __item2.OnRaise(pack);
            // The stopwatch is stopped only on the success path. When the call throws, the elapsed
            // time is never logged.
            __stopWatch.Stop();
            // ElapsedMilliseconds is a whole number that truncates. A call taking 1.9 ms is logged
            // as 1 ms, and any call under 1 ms is logged as 0.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception __ex)
        {
            // The exception is passed as a separate template value, so the logger receives the
            // exception object itself, not just its message.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            // A bare throw rethrows the same exception with its original stack trace. The caller
            // sees exactly what the wrapped object threw, and the proxy only adds the Warning
            // line.
            throw;
        }
    }
    // Forwards through the field cast to the instance-with-every-family subscriber. This is the
    // only subscriber here whose pack carries AnyLevelDataCacheChangedEventArgs rather than
    // TopLevelDataCacheChangedEventArgs.
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IInstanceWithEveryFamily>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheController.OnRaise";
        var __argsBuilder = new global::System.Text.StringBuilder();
        __argsBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item3.OnRaise(pack);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
    // Has the same parameter type as the view-design-template handler above, so its log lines look
    // the same. Only the explicit interface qualifier routes it to a different field.
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily>, global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheController.OnRaise";
        var __argsBuilder = new global::System.Text.StringBuilder();
        __argsBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item4.OnRaise(pack);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
    // This handler and the IProductView handler below both take
    // EventPack<InstancePropertyChangedEventArgs>. Each forwards through its own field, but both
    // write identical method names and argument prefixes to the log.
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Families.IFamily, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheController.OnRaise";
        var __argsBuilder = new global::System.Text.StringBuilder();
        __argsBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item5.OnRaise(pack);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
    // Forwards through the IProductView subscriber field. Its returned Task is timed and handed
    // back the same way as in the other OnRaise members.
    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.Views.IProductView, global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationOnPause200MsInEventStormingStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheController.OnRaise";
        var __argsBuilder = new global::System.Text.StringBuilder();
        __argsBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataProvider.Events.InstancePropertyChangedEventArgs> pack = {pack} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __returnValue = __item6.OnRaise(pack);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
    // This is a public implicit member of the controller interface. Its two arguments are each
    // appended as "type name = value" followed by a space, so the Arguments text lists them in
    // parameter order.
    public void OnViewWithCurrentDwgTemplateChanged(global::Eldeza.ModelsRepository.DataProvider.ViewId viewWithCurrentDwgTemplateId, global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.ViewWithCurrentDwgTemplateState viewWithCurrentDwgTemplateState)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheController.OnViewWithCurrentDwgTemplateChanged";
        var __argsBuilder = new global::System.Text.StringBuilder();
        __argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewWithCurrentDwgTemplateId = {viewWithCurrentDwgTemplateId} ");
        __argsBuilder.Append($"Eldeza.ModelsRepository.BasicData.DwgViewTemplate.ViewWithCurrentDwgTemplateState viewWithCurrentDwgTemplateState = {viewWithCurrentDwgTemplateState} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The call returns nothing, so the success line below logs only the elapsed time, with
            // no return value.
            __item0.OnViewWithCurrentDwgTemplateChanged(viewWithCurrentDwgTemplateId, viewWithCurrentDwgTemplateState);
            __stopWatch.Stop();
            // This uses a different template from the OnRaise members: "returns for" with no
            // ReturnValue placeholder, since there is no value to report.
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
    // Forwards a single ViewId to the controller field. Like the other void members, it writes one
    // Debug line on entry and one on success, or one Warning on failure.
    public void ForgetViewWithCurrentDwgTemplate(global::Eldeza.ModelsRepository.DataProvider.ViewId viewWithCurrentDwgTemplateId)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheController.ForgetViewWithCurrentDwgTemplate";
        var __argsBuilder = new global::System.Text.StringBuilder();
        __argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewWithCurrentDwgTemplateId = {viewWithCurrentDwgTemplateId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.ForgetViewWithCurrentDwgTemplate(viewWithCurrentDwgTemplateId);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
    // Forwards a ProductId and its state to the controller field, logging both arguments in the
    // order they are declared.
    public void OnDwgTemplateProductChanged(global::Eldeza.ModelsRepository.DataProvider.ProductId dwgTemplateProductId, global::Eldeza.ModelsRepository.BasicData.DwgViewTemplate.DwgTemplateProductState dwgTemplateProductState)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheController.OnDwgTemplateProductChanged";
        var __argsBuilder = new global::System.Text.StringBuilder();
        __argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductId dwgTemplateProductId = {dwgTemplateProductId} ");
        __argsBuilder.Append($"Eldeza.ModelsRepository.BasicData.DwgViewTemplate.DwgTemplateProductState dwgTemplateProductState = {dwgTemplateProductState} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.OnDwgTemplateProductChanged(dwgTemplateProductId, dwgTemplateProductState);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
    // Takes only a ProductId. The entry line's Arguments text therefore has one "type name =
    // value" part.
    public void ForgetDwgTemplateProduct(global::Eldeza.ModelsRepository.DataProvider.ProductId dwgTemplateProductId)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheController.ForgetDwgTemplateProduct";
        var __argsBuilder = new global::System.Text.StringBuilder();
        __argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ProductId dwgTemplateProductId = {dwgTemplateProductId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.ForgetDwgTemplateProduct(dwgTemplateProductId);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
    // The parameter is typed as ModelId, and the logged argument text shows that type as written
    // in the signature.
    public void OnLeaderTemplateProductChanged(global::Eldeza.ModelsRepository.DataProvider.ModelId leaderTemplateProductId)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheController.OnLeaderTemplateProductChanged";
        var __argsBuilder = new global::System.Text.StringBuilder();
        __argsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.ModelId leaderTemplateProductId = {leaderTemplateProductId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item0.OnLeaderTemplateProductChanged(leaderTemplateProductId);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
    // This member belongs to the synchronizer interface, not the controller interface. That is why
    // it forwards through a different field, even though both fields refer to the same object.
    public void EnsureCacheCreated(global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.ViewId> viewIds)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByDwgViewTemplateCacheController.EnsureCacheCreated";
        var __argsBuilder = new global::System.Text.StringBuilder();
        // The list is shown through its own ToString, so the log contains whatever that collection
        // type renders, which need not be the individual ids.
        __argsBuilder.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ViewId> viewIds = {viewIds} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argsBuilder.ToString());
        var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // If this throws, the Warning is logged and the same exception propagates. Whatever
            // the wrapped object did before failing is not rolled back here.
            __item7.EnsureCacheCreated(viewIds);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
            throw;
        }
    }
}
