/*
 * Wraps an IDisposable and logs its Dispose call: a debug entry before, a debug entry with whole
 * milliseconds after, or a warning with the exception followed by a rethrow. It exposes nothing
 * else of the wrapped object, so holders of this wrapper can only dispose it.
 */
namespace Eldeza.GraphicSymbol
{
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForGraphicSymbolInFileSystemWatcher : System.IDisposable
    {
        private readonly global::System.IDisposable __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    
        internal CallLoggerForGraphicSymbolInFileSystemWatcher(global::System.IDisposable __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public void Dispose()
        {
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.GraphicSymbolInFileSystemWatcher.Dispose";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Each Dispose call is forwarded; this wrapper keeps no flag, so calling it twice
                // calls the inner Dispose twice and logs both calls.
                this.__item0.Dispose();
                __stopwatchForInterceptor.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, long>(this._logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameForInterceptor, __stopwatchForInterceptor.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                // The bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
