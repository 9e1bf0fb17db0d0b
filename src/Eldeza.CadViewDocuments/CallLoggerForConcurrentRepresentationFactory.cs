/*
 * Logs and times calls to an IConcurrentRepresentationFactory, which tries to build a view
 * representation for a drawable object, either directly or nested under a parent product instance.
 * Both methods follow the same path: build a Debug line from each argument's ToString, forward the
 * same arguments to __item0, then log the bool result and elapsed whole milliseconds. Exceptions
 * are logged as a Warning and rethrown, so the wrapper changes neither results nor failures.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

namespace Eldeza.CadViewDocuments
{
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentRepresentationFactory : IConcurrentRepresentationFactory
    {
        private readonly IConcurrentRepresentationFactory __item0;
        private readonly ILogger _logger;
        internal CallLoggerForConcurrentRepresentationFactory(IConcurrentRepresentationFactory __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;

            __item0 = __value;
        }
        /// <summary>
        /// The created viewRepresentation goes back only through the out argument and is not
        /// logged; on false it may be null, as MaybeNullWhen states.
        /// </summary>
        public bool TryCreateViewRepresentation(IDataCacheEntry<IDwgViewData> viewData, IDataCacheEntry<IDrawableObjectData> objectDataEntry, RepresentationCreationContext creationContext, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IViewRepresentation viewRepresentation)
        {
            var __methodName = "Eldeza.CadViewDocuments.ConcurrentRepresentationFactory.TryCreateViewRepresentation";
            var __args = new System.Text.StringBuilder();
            // Argument text is built before Debug is called, so each entry's ToString runs on
            // every call even when Debug output is off. A null entry formats as empty text.
            __args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
            __args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectDataEntry = {objectDataEntry} ");
            __args.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());

            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {

                var __result__ = __item0.TryCreateViewRepresentation(viewData, objectDataEntry, creationContext, out viewRepresentation);

                __sw.Stop();
                // Timing starts only after the entry log line, so argument formatting is not
                // counted; a creation taking 12.9 ms is logged as 12.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __sw.ElapsedMilliseconds);

                return __result__;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Differs from TryCreateViewRepresentation only in the extra parentProductInstanceData,
        /// which is logged and forwarded in the same position.
        /// </summary>
        public bool TryCreateNestedViewRepresentation(IDataCacheEntry<IDwgViewData> viewData, IDataCacheEntry<IDrawableObjectData> objectDataEntry, IDataCacheEntry<IProductInstanceData> parentProductInstanceData, RepresentationCreationContext creationContext, [System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out IViewRepresentation viewRepresentation)
        {
            var __methodName = "Eldeza.CadViewDocuments.ConcurrentRepresentationFactory.TryCreateNestedViewRepresentation";
            var __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
            __args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectDataEntry = {objectDataEntry} ");
            __args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData> parentProductInstanceData = {parentProductInstanceData} ");
            __args.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __args.ToString());

            var __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {

                // The arguments are passed on in their declared order and the out representation
                // flows straight through to the caller.
                var __result__ = __item0.TryCreateNestedViewRepresentation(viewData, objectDataEntry, parentProductInstanceData, creationContext, out viewRepresentation);

                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __sw.ElapsedMilliseconds);

                return __result__;
            }
            catch (Exception __ex)
            {
                // The catch covers only the forwarded call and the success log. An exception
                // thrown while building the argument text happens before try and is not logged
                // here.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }
}
