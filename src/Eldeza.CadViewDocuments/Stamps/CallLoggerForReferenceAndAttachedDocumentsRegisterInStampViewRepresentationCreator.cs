/*
 * Logs and forwards the view representation creator for reference and attached documents registers
 * in a stamp. The wrapper delegates CreateViewRepresentation and the DocumentType and DataType
 * getters to one inner creator. Each call writes a Debug entry with the method name and the
 * rendered arguments, times the inner call with a Stopwatch, and writes a Debug entry with the
 * result and the elapsed whole milliseconds. An exception is logged as a Warning and rethrown
 * unchanged. The wrapper caches nothing, so every call and every property read reaches the inner
 * creator.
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
    internal sealed class CallLoggerForReferenceAndAttachedDocumentsRegisterInStampViewRepresentationCreator
        : IViewRepresentationCreator
    {
        internal CallLoggerForReferenceAndAttachedDocumentsRegisterInStampViewRepresentationCreator(
            IViewRepresentationCreator __value,
            ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // The inner creator already has the interface type, so construction fails only on a
            // null argument, not on a cast.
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
            // The logged method name names the wrapped creator's class, so the entries identify
            // the inner implementation, not this wrapper.
            var methodName = "Eldeza.CadViewDocuments.Stamps.ReferenceAndAttachedDocumentsRegisterInStampViewRepresentationCreator.CreateViewRepresentation";
            var argumentsBuilder = new StringBuilder();
            argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
            argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
            // The parent product instance entry is nullable; when it is null, interpolation
            // renders empty text and the null is passed on to the inner creator unchanged.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
            argumentsBuilder.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // All five arguments are passed through unchanged and in their declared order, so
                // this wrapper never changes what representation is built.
                var __result = this.__item0.CreateViewRepresentation(
                    objectData,
                    viewData,
                    parentProductInstanceData,
                    representationFactory,
                    creationContext);
                stopwatch.Stop();
                // The created representation is logged through the logger's rendering of that
                // object before the same instance is returned.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // The rethrow keeps the inner exception and its stack trace, so callers handle
                // exactly what the inner creator threw.
                throw;
            }
        }
        
        public Type DocumentType
        {
            get
            {
                // Getter calls log under the get_ prefix and carry an empty argument list.
                var methodName = "Eldeza.CadViewDocuments.Stamps.ReferenceAndAttachedDocumentsRegisterInStampViewRepresentationCreator.get_DocumentType";
                var argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // DocumentType is read from the inner creator on every access, so each read
                    // adds a call entry and a return entry to the log.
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
                var methodName = "Eldeza.CadViewDocuments.Stamps.ReferenceAndAttachedDocumentsRegisterInStampViewRepresentationCreator.get_DataType";
                var argumentsBuilder = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // DataType is forwarded the same way as DocumentType: it is read on each
                    // access, timed, and logged with the Type it returns.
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
