/*
 * Logs every call to one IConcurrentDrawingDataByLeaderTemplateCacheUpdater and forwards it
 * unchanged to the instance given to the constructor. Each of the two update methods writes a
 * Debug entry with its arguments and times the inner call. It then writes a Debug entry with the
 * elapsed milliseconds, or a Warning entry with the exception before rethrowing it. The wrapper
 * holds only the inner updater and the logger and adds no checks of its own.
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
    internal sealed class CallLoggerForConcurrentDrawingDataByLeaderTemplateCacheUpdater : Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.IConcurrentDrawingDataByLeaderTemplateCacheUpdater
    {
        private readonly Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.IConcurrentDrawingDataByLeaderTemplateCacheUpdater __item0;
        private readonly ILogger _logger;
        /// <summary>
        /// Here __value is already typed as the updater interface, so the cast in the constructor
        /// cannot fail; only the null guard can stop construction.
        /// </summary>
        internal CallLoggerForConcurrentDrawingDataByLeaderTemplateCacheUpdater(Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.IConcurrentDrawingDataByLeaderTemplateCacheUpdater __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            this.__item0 = (Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.IConcurrentDrawingDataByLeaderTemplateCacheUpdater)__value;
        }
        
        public void UpdateForWholeViewWithExistingFamilyDataReusing(Eldeza.ModelsRepository.DataProvider.ViewId viewWithDwgTemplateId, DataForLeadersByLeaderTemplateUpdateProvider dataForUpdateProvider, bool ensureCacheEntryCreated)
        {
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCacheUpdater.UpdateForWholeViewWithExistingFamilyDataReusing";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewWithDwgTemplateId = {viewWithDwgTemplateId} ");
            // DataForLeadersByLeaderTemplateUpdateProvider is a ref-like type, which cannot be
            // boxed for string interpolation. A fixed text is therefore logged in its place, and
            // the provider's contents never appear in the log.
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.DataForLeadersByLeaderTemplateUpdateProvider dataForUpdateProvider = RefLike type without ToString() method ");
            // Logs as True or False, the ToString result of bool.
            arguments.Append($"bool ensureCacheEntryCreated = {ensureCacheEntryCreated} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The provider is passed straight on; being ref-like, it cannot be kept in a field
                // of this class, so it lives only for this call.
                this.__item0.UpdateForWholeViewWithExistingFamilyDataReusing(viewWithDwgTemplateId, dataForUpdateProvider, ensureCacheEntryCreated);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        
        public void UpdateForChangedLeadersByTemplate(Eldeza.ModelsRepository.DataProvider.ViewId viewWithDwgTemplateId, DataForLeadersByLeaderTemplateUpdateProvider dataForUpdateProvider, global::System.Predicate<Eldeza.ModelsRepository.BasicData.Leaders.ITemplateLeaderReference> isLeaderByTemplateChanged)
        {
            global::System.String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentDrawingDataByLeaderTemplateCacheUpdater.UpdateForChangedLeadersByTemplate";
            global::System.Text.StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewWithDwgTemplateId = {viewWithDwgTemplateId} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.DataForLeadersByLeaderTemplateUpdateProvider dataForUpdateProvider = RefLike type without ToString() method ");
            // A Predicate interpolates as its delegate type name, so the log shows which delegate
            // type was passed, not which leader references it accepts.
            arguments.Append($"System.Predicate<Eldeza.ModelsRepository.BasicData.Leaders.ITemplateLeaderReference> isLeaderByTemplateChanged = {isLeaderByTemplateChanged} ");
            this._logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            global::System.Diagnostics.Stopwatch __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.UpdateForChangedLeadersByTemplate(viewWithDwgTemplateId, dataForUpdateProvider, isLeaderByTemplateChanged);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
    }
}
