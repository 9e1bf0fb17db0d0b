/*
 * Wraps another view representation creator and logs each call made through it at debug level: the
 * member name, the arguments, the result and how long the wrapped call took. Every member forwards
 * to the single wrapped instance given at construction, so results and exceptions reach the caller
 * unchanged. A failing call is logged as a warning and the exception is rethrown. The class keeps
 * no state beyond the wrapped creator and the logger.
 */
namespace Eldeza.CadViewDocuments.Stamps
{
    /// <summary>
    /// With DebuggerStepThrough the debugger steps through this forwarding code instead of stopping
    /// in it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForContinuationStampViewRepresentationCreator : Eldeza.CadViewDocuments.IViewRepresentationCreator
    {
        /// <summary>
        /// The creator that every call is forwarded to; it is set once in the constructor and never
        /// replaced.
        /// </summary>
        private readonly Eldeza.CadViewDocuments.IViewRepresentationCreator __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Both arguments pass the null guard before either field is assigned.
        /// </summary>
        internal CallLoggerForContinuationStampViewRepresentationCreator(Eldeza.CadViewDocuments.IViewRepresentationCreator __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            this.__item0 = __value;
        }
        public Eldeza.CadViewEntities.IViewRepresentation CreateViewRepresentation(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData, Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory, Eldeza.CadViewDocuments.RepresentationCreationContext creationContext)
        {
            // The logged name is a fixed literal naming the wrapped creator's method, not this
            // class, so log entries read the same whatever instance is actually wrapped.
            string __methodName = "Eldeza.CadViewDocuments.Stamps.ContinuationStampViewRepresentationCreator.CreateViewRepresentation";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
                // Each argument is written as its declared type, its name and its interpolated
                // value, followed by a space; a null parentProductInstanceData interpolates as
                // empty text, giving "parentProductInstanceData =  ".
                __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
                __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
                __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
                __sb.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
                __sb.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            // The stopwatch starts after the entry is logged, so only the forwarded call is timed.
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza.CadViewEntities.IViewRepresentation __returnValue = this.__item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);
                // Stopping before the result is logged keeps the logging cost out of the
                // measurement; ElapsedMilliseconds counts whole milliseconds, so a 0.7 ms call is
                // logged as 0.
                sw.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug<string, Eldeza.CadViewEntities.IViewRepresentation, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, sw.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __e)
            {
                // On failure no return entry and no elapsed time are written; the exception is
                // logged as a warning instead.
                Prisarix.Common.Logging.LoggerExtensions.Warning<string, System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodName, __e);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see exactly what the wrapped creator threw.
                throw;
            }
        }
        public System.Type DocumentType
        {
            get
            {
                string __methodName = "Eldeza.CadViewDocuments.Stamps.ContinuationStampViewRepresentationCreator.get_DocumentType";
                // A getter has no arguments, so the builder stays empty and Arguments is logged as
                // an empty string; the name carries the get_ accessor prefix.
                System.Text.StringBuilder __sb = new System.Text.StringBuilder();
                Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    System.Type __returnValue = this.__item0.DocumentType;
                    sw.Stop();
                    Prisarix.Common.Logging.LoggerExtensions.Debug<string, System.Type, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, sw.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (System.Exception __e)
                {
                    Prisarix.Common.Logging.LoggerExtensions.Warning<string, System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodName, __e);
                    throw;
                }
            }
        }
        public System.Type DataType
        {
            get
            {
                // Same steps as DocumentType: read the wrapped creator's property, time it, and
                // log the returned type or the exception.
                string __methodName = "Eldeza.CadViewDocuments.Stamps.ContinuationStampViewRepresentationCreator.get_DataType";
                System.Text.StringBuilder __sb = new System.Text.StringBuilder();
                Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    System.Type __returnValue = this.__item0.DataType;
                    sw.Stop();
                    Prisarix.Common.Logging.LoggerExtensions.Debug<string, System.Type, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, sw.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (System.Exception __e)
                {
                    Prisarix.Common.Logging.LoggerExtensions.Warning<string, System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodName, __e);
                    throw;
                }
            }
        }
    }
}
