/*
 * Wraps one view cache synchronizer and forwards its only member, EnsureCacheCreated, to it. Each
 * call is logged at debug level with its argument text and elapsed milliseconds. A failing call
 * gets a warning entry and the exception is rethrown unchanged.
 */
using System;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;
using Eldeza.Interceptors;
namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate{
    [InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    internal sealed class CallLoggerForConcurrentSpaceDwgViewBlacklistsForViewTemplateCacheSynchronizer :
            global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer
    {
        private readonly global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer  __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both arguments are null-checked before being stored. The wrapped synchronizer is kept in
        /// __item0 for every later call.
        /// </summary>
        internal CallLoggerForConcurrentSpaceDwgViewBlacklistsForViewTemplateCacheSynchronizer(global::Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (Eldeza.ModelsRepository.DataCache.Synchronization.IConcurrentOnOpenDrawingViewCacheSynchronizer)__value;
        }
        public void EnsureCacheCreated(global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::Eldeza.ModelsRepository.DataProvider.ViewId> viewIds)
        {
            // The logged name uses the wrapped synchronizer's class name rather than this
            // wrapper's.
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsForViewTemplateCacheSynchronizer.EnsureCacheCreated";
            var argumentsSb = new System.Text.StringBuilder();
            // How the list of view ids reads in the log depends entirely on ConstantList's
            // ToString.
            argumentsSb.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ViewId> viewIds = {viewIds} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The wrapper passes the id list through to the wrapped synchronizer untouched.
                __item0.EnsureCacheCreated(viewIds);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                // A failed call logs no elapsed time, and the bare throw keeps the original stack
                // trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
    }
}
