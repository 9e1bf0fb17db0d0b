/*
 * Wraps one object that implements both blanket-objects cache controller interfaces and forwards
 * each call to it with logging. It follows the same pattern as the cache wrapper: a Debug entry
 * with the method name and arguments, the call, then a Debug entry with the elapsed whole
 * milliseconds, or a Warning and a rethrow on failure. Calls on the view-template interface go
 * through __item0 and the user-defined call through __item1; both fields hold the same object.
 * None of the methods returns a value, so only timing is logged on success.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation;

using global::System.Diagnostics;
using global::System.Text;
using global::Eldeza.Interceptors;
using global::Prisarix.Common.Logging;
using global::Eldeza.ModelsRepository.DataProvider;
using global::Prisarix.Collections.WriteProtected.ReadOnly.Set;


[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForConcurrentBlanketObjectsOfInstanceDataCacheController :
    IConcurrentUserDefinedBlanketObjectsOfInstanceDataCacheController,
    IConcurrentDwgViewTemplateBlanketObjectsOfInstanceDataCacheController
{
    /// <summary>
    /// The constructor casts the one wrapped object once for each of these fields, so __value must
    /// implement both controller interfaces or construction fails with InvalidCastException.
    /// </summary>
    private readonly IConcurrentDwgViewTemplateBlanketObjectsOfInstanceDataCacheController __item0;
    private readonly IConcurrentUserDefinedBlanketObjectsOfInstanceDataCacheController __item1;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentBlanketObjectsOfInstanceDataCacheController(
        object __value,
        ILogger logger)
    {
        // Both arguments pass the Guard checks before the casts in the tuple assignment run.
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        (_logger,
            __item0,
            __item1) = (logger, (IConcurrentDwgViewTemplateBlanketObjectsOfInstanceDataCacheController)__value, (IConcurrentUserDefinedBlanketObjectsOfInstanceDataCacheController)__value);
    }

    /// <summary>
    /// Forwards the view id and the set to __item0 unchanged.
    /// </summary>
    public void UpdateDwgViewTemplateBlanketObjectsForView(Eldeza.ModelsRepository.DataProvider.ViewId viewId, ReadOnlySet<Eldeza.ModelsRepository.DataProvider.ProductInstanceId> hiddenObjectIds)
    {
        // The logged name refers to ConcurrentBlanketObjectsOfInstanceDataCacheController, so
        // entries read as calls on the wrapped controller rather than on this wrapper.
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCacheController.UpdateDwgViewTemplateBlanketObjectsForView";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {(global::Eldeza.ModelsRepository.DataProvider.ViewId)viewId} ");
        // The set's contents are never written to the log; a fixed text is logged instead, so
        // entries show the view id but not which instance ids were passed, while the set itself
        // still reaches the wrapped controller.
        __args.Append($"Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<Eldeza.ModelsRepository.DataProvider.ProductInstanceId> hiddenObjectIds = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.UpdateDwgViewTemplateBlanketObjectsForView(viewId, hiddenObjectIds);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __functionName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception)
        {
            // The stopwatch is not stopped on this path, so the Warning has no elapsed time;
            // throw; keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Takes only the view id and forwards it to __item0, the same view-template view as the update
    /// call.
    /// </summary>
    public void ClearDwgViewTemplateBlanketObjectsForView(Eldeza.ModelsRepository.DataProvider.ViewId viewId)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCacheController.ClearDwgViewTemplateBlanketObjectsForView";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {(global::Eldeza.ModelsRepository.DataProvider.ViewId)viewId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            __item0.ClearDwgViewTemplateBlanketObjectsForView(viewId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __functionName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards through __item1, the user-defined controller view; its set argument is logged with
    /// the same fixed text as the view-template update.
    /// </summary>
    public void UpdateUserDefinedBlanketObjectsObjectsForView(Eldeza.ModelsRepository.DataProvider.ViewId viewId, ReadOnlySet<Eldeza.ModelsRepository.DataProvider.ProductInstanceId> hiddenObjectIds)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCacheController.UpdateUserDefinedBlanketObjectsObjectsForView";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {(global::Eldeza.ModelsRepository.DataProvider.ViewId)viewId} ");
        __args.Append($"Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<Eldeza.ModelsRepository.DataProvider.ProductInstanceId> hiddenObjectIds = RefLike type without ToString() method ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            __item1.UpdateUserDefinedBlanketObjectsObjectsForView(viewId, hiddenObjectIds);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __functionName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }
}
