/*
 * Logs every call to one object that implements both
 * IConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController and
 * IConcurrentProductInstancesWithMultipleDwgViewLayoutsViewNameUpdater, forwarding each call to
 * that object. The constructor casts the same instance to both interfaces. UpdateCacheForView and
 * ClearForView go through __item0, and UpdateViewName goes through __item1. Each call writes a
 * Debug entry with its arguments and times the inner call. It then writes a Debug entry with the
 * elapsed milliseconds, or a Warning with the exception before rethrowing it unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate
{
    [InterceptorProxyClass]
    [DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController : IConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController, Eldeza.ModelsRepository.DataCache.IConcurrentProductInstancesWithMultipleDwgViewLayoutsViewNameUpdater
    {
        private readonly IConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController __item0;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentProductInstancesWithMultipleDwgViewLayoutsViewNameUpdater __item1;
        private readonly ILogger _logger;
        /// <summary>
        /// Casting one object to both interfaces means a value that implements only one of them
        /// throws InvalidCastException here, not at its first call.
        /// </summary>
        internal CallLoggerForConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            this.__item0 = (IConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController)__value;
            this.__item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentProductInstancesWithMultipleDwgViewLayoutsViewNameUpdater)__value;
        }
        
        public void UpdateCacheForView(Eldeza.ModelsRepository.DataProvider.ViewId viewId, Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Eldeza.ModelsRepository.DataProvider.ProductInstanceId, Eldeza.ModelsRepository.DwgViewTemplate.Matching.GraphicalLayoutSelectionResult> targetProductInstancesOnView, bool forceRefillViewData)
        {
            // Log entries carry the wrapped class's name,
            // ConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController, so they read as
            // that class's calls.
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController.UpdateCacheForView";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            // The whole ConstantDictionary is formatted through its own ToString. Whether that
            // lists the ProductInstanceId and GraphicalLayoutSelectionResult pairs depends on that
            // type.
            arguments.Append($"Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<Eldeza.ModelsRepository.DataProvider.ProductInstanceId, Eldeza.ModelsRepository.DwgViewTemplate.Matching.GraphicalLayoutSelectionResult> targetProductInstancesOnView = {targetProductInstancesOnView} ");
            arguments.Append($"bool forceRefillViewData = {forceRefillViewData} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // forceRefillViewData is passed through untouched; this wrapper never decides
                // whether the view's data is refilled.
                this.__item0.UpdateCacheForView(viewId, targetProductInstancesOnView, forceRefillViewData);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        
        public void ClearForView(Eldeza.ModelsRepository.DataProvider.ViewId viewId)
        {
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController.ClearForView";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // ClearForView shares __item0 with UpdateCacheForView, so both reach the same
                // wrapped object through the same interface.
                this.__item0.ClearForView(viewId);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        
        public void UpdateViewName(Eldeza.ModelsRepository.DataProvider.ViewId viewId, string viewName)
        {
            // UpdateViewName is the only member routed to __item1, the view-name updater interface
            // of the same object.
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentProductInstancesWithMultipleDwgViewLayoutsCacheController.UpdateViewName";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            // A null viewName interpolates as empty text, so the entry shows "viewName = " with
            // nothing after it.
            arguments.Append($"string viewName = {viewName} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item1.UpdateViewName(viewId, viewName);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                // Only exceptions thrown while the inner call runs are logged here, and they are
                // rethrown with their original stack trace.
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
    }
}
