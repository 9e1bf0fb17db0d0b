/*
 * Forwards every call on the view representation creator interface to one wrapped creator and
 * records each call in the log: entry with arguments at debug level, then either the returned
 * value with elapsed milliseconds or, on failure, the exception as a warning before rethrowing it.
 * The wrapped creator and the logger are fixed at construction and are the only state kept. Return
 * values and exceptions pass through untouched, so this class can stand in for the creator it
 * wraps.
 */
namespace Eldeza.CadViewDocuments.Stamps
{
    /// <summary>
    /// DebuggerStepThrough lets the debugger step through this wrapper rather than stop inside it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForMainStampViewRepresentationCreator : Eldeza.CadViewDocuments.IViewRepresentationCreator
    {
        /// <summary>
        /// The wrapped creator; each member of this class delegates to it.
        /// </summary>
        private readonly Eldeza.CadViewDocuments.IViewRepresentationCreator __item0;
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Neither argument may be null; both are checked before the fields are set.
        /// </summary>
        internal CallLoggerForMainStampViewRepresentationCreator(Eldeza.CadViewDocuments.IViewRepresentationCreator __value, Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            this.__item0 = __value;
        }
        public Eldeza.CadViewEntities.IViewRepresentation CreateViewRepresentation(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData, Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory, Eldeza.CadViewDocuments.RepresentationCreationContext creationContext)
        {
            // A constant name of the wrapped creator's method, so the log shows that name and not
            // this wrapper's, regardless of the actual wrapped instance.
            string __methodName = "Eldeza.CadViewDocuments.Stamps.MainStampViewRepresentationCreator.CreateViewRepresentation";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
                // Every segment ends in a space, so five arguments yield one line of the form
                // "type name = value " repeated five times; values come from interpolation.
                __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableObjectData> objectData = {objectData} ");
                __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.IDwgViewData> viewData = {viewData} ");
                __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceData>? parentProductInstanceData = {parentProductInstanceData} ");
                __sb.Append($"Eldeza.CadViewDocuments.IConcurrentRepresentationFactory representationFactory = {representationFactory} ");
                __sb.Append($"Eldeza.CadViewDocuments.RepresentationCreationContext creationContext = {creationContext} ");
            Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            // Timing begins only after the entry log, measuring just the delegated call.
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza.CadViewEntities.IViewRepresentation __returnValue = this.__item0.CreateViewRepresentation(objectData, viewData, parentProductInstanceData, representationFactory, creationContext);
                // Stopped before logging so the logging itself is not counted; ElapsedMilliseconds
                // is truncated to whole milliseconds.
                sw.Stop();
                Prisarix.Common.Logging.LoggerExtensions.Debug<string, Eldeza.CadViewEntities.IViewRepresentation, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, sw.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __e)
            {
                // A throwing call produces this warning instead of the return entry, and the
                // elapsed time is not logged.
                Prisarix.Common.Logging.LoggerExtensions.Warning<string, System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodName, __e);
                // Rethrowing with a bare throw keeps the original exception and stack trace for
                // the caller.
                throw;
            }
        }
        public System.Type DocumentType
        {
            get
            {
                string __methodName = "Eldeza.CadViewDocuments.Stamps.MainStampViewRepresentationCreator.get_DocumentType";
                // The getter passes no arguments, so an empty string fills the Arguments
                // placeholder; the name uses the get_ accessor form.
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
                // Follows the DocumentType getter: delegate, time, then log the type or the
                // exception.
                string __methodName = "Eldeza.CadViewDocuments.Stamps.MainStampViewRepresentationCreator.get_DataType";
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
