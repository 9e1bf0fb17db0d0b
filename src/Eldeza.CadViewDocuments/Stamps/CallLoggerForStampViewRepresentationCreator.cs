/*
 * Logs and forwards the stamp view representation creator. The wrapper adds Debug entries before
 * and after CreateViewRepresentation and around each read of DocumentType and DataType, and adds a
 * Warning with a rethrow when the inner member throws. Every call reaches the single inner creator
 * held in the first field, with its arguments unchanged. The elapsed time is measured by a
 * Stopwatch and logged as whole milliseconds, only on normal return.
 */
namespace Eldeza.CadViewDocuments.Stamps
{
    using Eldeza.CadViewEntities;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.ModelsRepository.DataCache.ProductViews;
    using Guard;
    using Prisarix.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.Text;
    
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForStampViewRepresentationCreator
        : IViewRepresentationCreator
    {
        internal CallLoggerForStampViewRepresentationCreator(
            IViewRepresentationCreator __value,
            ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // The inner creator is stored as given after the null checks, and the wrapper never
            // replaces it.
            __item0 = __value;
        }
        
        private readonly IViewRepresentationCreator __item0;
        private readonly ILogger _logger;
        
        public IViewRepresentation CreateViewRepresentation(
            IDataCacheEntry<IDrawableObjectData> objectData,
            IDataCacheEntry<IDwgViewData> viewData,
            IDataCacheEntry<IProductInstanceData>? parentProductInstanceData,
            IConcurrentRepresentationFactory representationFactory,
            RepresentationCreationContext creationContext)
        {
            // The method name string names the stamp creator's own method, so its log entries stay
            // apart from those of the register creator logger in this document.
            var methodName = "Eldeza.CadViewDocuments.Stamps.StampViewRepresentationCreator.CreateViewRepresentation";
            var argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
            // A null parent product instance entry renders as empty text here and is forwarded as
            // null, so the inner creator decides how to handle it.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
            // The creation context is rendered through its ToString, so the log shows only what
            // that method returns.
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The wrapper forwards the call and adds no checks of its own, so any validation
                // of the arguments happens in the inner creator.
                var __result = this.__item0.CreateViewRepresentation(
                    objectData,
                    viewData,
                    parentProductInstanceData,
                    representationFactory,
                    creationContext);
                stopwatch.Stop();
                // The elapsed time is truncated to whole milliseconds; a creation that takes 0.4
                // ms is logged as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        
        public Type DocumentType
        {
            get
            {
                // Property getters are logged under their get_ names, with empty argument text.
                var methodName = "Eldeza.CadViewDocuments.Stamps.StampViewRepresentationCreator.get_DocumentType";
                var argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = this.__item0.DocumentType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
        
        public Type DataType
        {
            get
            {
                var methodName = "Eldeza.CadViewDocuments.Stamps.StampViewRepresentationCreator.get_DataType";
                var argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Every read of DataType reaches the inner creator and is logged, so frequent
                    // reads produce a pair of Debug entries each time.
                    var __result = this.__item0.DataType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
