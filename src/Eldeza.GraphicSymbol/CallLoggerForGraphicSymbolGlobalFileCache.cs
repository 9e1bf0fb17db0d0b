/*
 * Forwards TryProvide to an inner IGraphicSymbolGlobalFileCache and logs the file argument. It
 * then logs the bool result with whole milliseconds, or a warning with the exception before
 * rethrowing. The MaybeNullWhen(false) on data tells nullable analysis that data may be null when
 * the method returns false.
 */
using System.Diagnostics.CodeAnalysis;
namespace Eldeza.GraphicSymbol
{
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForGraphicSymbolGlobalFileCache : global::Eldeza.GraphicSymbol.IGraphicSymbolGlobalFileCache
    {
        private readonly global::Eldeza.GraphicSymbol.IGraphicSymbolGlobalFileCache __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    
        internal CallLoggerForGraphicSymbolGlobalFileCache(global::Eldeza.GraphicSymbol.IGraphicSymbolGlobalFileCache __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public bool TryProvide(string file, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.GraphicSymbol.GraphicSymbolData data)
        {
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.GraphicSymbolGlobalFileCache.TryProvide";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            __argumentsForInterceptor.Append("string file = ");
            __argumentsForInterceptor.Append(file);
            __argumentsForInterceptor.Append(" ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // data is filled by the inner cache and passed straight back to the caller; only
                // the bool reaches the log, so a hit and a miss differ in the log only by true and
                // false.
                var returnValue = this.__item0.TryProvide(file, out data);
                __stopwatchForInterceptor.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, bool, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameForInterceptor, returnValue, __stopwatchForInterceptor.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                // If the inner call throws, the exception leaves the method before the caller can
                // use its out value.
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }
    }
}
