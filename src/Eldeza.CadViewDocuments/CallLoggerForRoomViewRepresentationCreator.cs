/*
 * Puts debug-level call logging around an IViewRepresentationCreator. CreateViewRepresentation and
 * the DocumentType and DataType getters record their name and arguments and then delegate to the
 * wrapped creator. After delegating, they log the returned value with the whole milliseconds
 * taken. An exception is logged as a warning and rethrown untouched. Logged member names use
 * RoomViewRepresentationCreator no matter which concrete creator was supplied to the constructor.
 */
using Eldeza.CadViewEntities;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadViewDocuments
{
    /// <summary>
    /// Presents the same interface as the creator it holds, so the wrapper can replace it without
    /// changes to callers.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]//Does not require debuging
    [InterceptorProxyClass()]//Generated class
    internal sealed class CallLoggerForRoomViewRepresentationCreator : Eldeza.CadViewDocuments.IViewRepresentationCreator
    {
        /// <summary>
        /// The creator receiving every delegated call; readonly after construction.
        /// </summary>
        private readonly Eldeza.CadViewDocuments.IViewRepresentationCreator __item0;
        private readonly Prisarix.Common.Logging.ILogger  _logger;
        //Constructor.
        internal CallLoggerForRoomViewRepresentationCreator(Eldeza.CadViewDocuments.IViewRepresentationCreator __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Validated before either field is set; members below rely on non-null fields.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            this.__item0 = __value;
        }
        public Eldeza.CadViewEntities.IViewRepresentation CreateViewRepresentation(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData, Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory, Eldeza.CadViewDocuments.RepresentationCreationContext creationContext)
        {
            // For example
            // Eldeza.CadViewDocuments.RoomViewRepresentationCreator.CreateViewRepresentation; the
            // namespace is spelled out because nameof returns only the simple name.
            string __m = $"Eldeza.CadViewDocuments.{nameof(RoomViewRepresentationCreator)}.{nameof(CreateViewRepresentation)}";
            StringBuilder __argumentsData = new StringBuilder();
            // Each value is turned into text by its ToString via interpolation, followed by one
            // space, so the whole string ends in a space.
            __argumentsData.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
            __argumentsData.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
            // If the parent entry is null, interpolation inserts empty text after the = sign.
            __argumentsData.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
            __argumentsData.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
            __argumentsData.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
            // Logged ahead of the call so the inputs are on record even when the call fails.
            _logger.Debug("{MethodName} is called {Arguments}", __m, __argumentsData.ToString());
            // Begins timing after the arguments are formatted and logged.
            System.Diagnostics.Stopwatch t = Stopwatch.StartNew();
            try
            {
                Eldeza.CadViewEntities.IViewRepresentation __result = this.__item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);
                // Stopped before the result is logged so logging is not counted;
                // ElapsedMilliseconds is truncated, so 0.4 ms shows as 0.
                t.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __m, __result, t.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception e)
            {
                // Elapsed time is not logged on this path, only the name and the exception.
                _logger.Warning("{MethodName} throws {@Exception}", __m, e);
                // Rethrows the same exception, so the caller receives the original stack trace.
                throw;
            }
        }
        public Type DocumentType
        {
            get
            {
                // Yields for example ...RoomViewRepresentationCreator.get_DocumentType, the
                // runtime getter name, which separates property reads from method calls in the
                // log.
                string __m = $"Eldeza.CadViewDocuments.{nameof(RoomViewRepresentationCreator)}.get_{nameof(DocumentType)}";
                // Stays empty because a getter has no parameters, so Arguments logs as an empty
                // string.
                StringBuilder __argumentsData = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __m, __argumentsData.ToString());
                System.Diagnostics.Stopwatch t = Stopwatch.StartNew();
                try
                {
                    // Obtained from the wrapped creator on each access, with no caching.
                    System.Type __result = this.__item0.DocumentType;
                    t.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __m, __result, t.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __m, e);
                    throw;
                }
            }
        }
        public Type DataType
        {
            get
            {
                // The DataType getter repeats the DocumentType steps against the wrapped creator.
                string __m = $"Eldeza.CadViewDocuments.{nameof(RoomViewRepresentationCreator)}.get_{nameof(DataType)}";
                StringBuilder __argumentsData = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __m, __argumentsData.ToString());
                System.Diagnostics.Stopwatch t = Stopwatch.StartNew();
                try
                {
                    System.Type __result = this.__item0.DataType;
                    t.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __m, __result, t.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __m, e);
                    throw;
                }
            }
        }
    }
}
