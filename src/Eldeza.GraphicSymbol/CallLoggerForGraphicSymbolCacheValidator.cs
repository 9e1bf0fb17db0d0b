/*
 * Forwards IsUpToDate to an inner IGraphicSymbolCacheValidator and records each call in the debug
 * log. It logs the three path arguments, then the bool result with whole milliseconds, or a
 * warning with the exception before rethrowing it. It holds no state beyond the inner validator
 * and the logger.
 */
namespace Eldeza.GraphicSymbol
{
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForGraphicSymbolCacheValidator : global::Eldeza.GraphicSymbol.IGraphicSymbolCacheValidator
    {
        private readonly global::Eldeza.GraphicSymbol.IGraphicSymbolCacheValidator __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    
        /// <summary>
        /// Unlike the wrappers that take object, __value is typed as the validator interface
        /// itself, so no cast is needed and a wrong type is rejected at compile time.
        /// </summary>
        internal CallLoggerForGraphicSymbolCacheValidator(global::Eldeza.GraphicSymbol.IGraphicSymbolCacheValidator __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public bool IsUpToDate(string graphicSymbolPath, string metaDataFile, string previewFile)
        {
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.GraphicSymbolCacheValidator.IsUpToDate";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            // Each argument is written as its declared type and name, then its value and a space;
            // for paths "a.sym", "a.meta" and "a.png" the text is "string graphicSymbolPath =
            // a.sym string metaDataFile = a.meta string previewFile = a.png ".
            __argumentsForInterceptor.Append("string graphicSymbolPath = ");
            __argumentsForInterceptor.Append(graphicSymbolPath);
            __argumentsForInterceptor.Append(" ");
            __argumentsForInterceptor.Append("string metaDataFile = ");
            __argumentsForInterceptor.Append(metaDataFile);
            __argumentsForInterceptor.Append(" ");
            __argumentsForInterceptor.Append("string previewFile = ");
            __argumentsForInterceptor.Append(previewFile);
            __argumentsForInterceptor.Append(" ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = this.__item0.IsUpToDate(graphicSymbolPath, metaDataFile, previewFile);
                __stopwatchForInterceptor.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, bool, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameForInterceptor, returnValue, __stopwatchForInterceptor.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                // The exception is rethrown unchanged, so a validator failure is never turned into
                // a false result here.
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }
    }
}
