/*
 * Forwards the folder queries of an inner IGraphicSymbolFolderProvider, two methods and two
 * property getters, and logs each one at debug level with its arguments, result and whole
 * milliseconds. Failures are logged as warnings and rethrown unchanged. The properties are read
 * from the inner provider on every access, with no caching here, so each read produces its own log
 * entries.
 */
namespace Eldeza.GraphicSymbol
{
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForGraphicSymbolFolderProvider : global::Eldeza.GraphicSymbol.IGraphicSymbolFolderProvider
    {
        private readonly global::Eldeza.GraphicSymbol.IGraphicSymbolFolderProvider __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    
        /// <summary>
        /// The inner provider is taken by its interface type, so the null checks are the only
        /// runtime validation in this constructor.
        /// </summary>
        internal CallLoggerForGraphicSymbolFolderProvider(global::Eldeza.GraphicSymbol.IGraphicSymbolFolderProvider __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public string GetMetadataFolder(string filePath)
        {
            // The logged name is that of the inner provider's method, so log searches should use
            // GraphicSymbolFolderProvider, not this wrapper's class name.
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.GraphicSymbolFolderProvider.GetMetadataFolder";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            __argumentsForInterceptor.Append("string filePath = ");
            // A null filePath appends nothing; the entry then reads "string filePath =  " with two
            // spaces.
            __argumentsForInterceptor.Append(filePath);
            __argumentsForInterceptor.Append(" ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The folder string is returned and logged exactly as the inner provider gives it,
                // with no check here.
                var returnValue = this.__item0.GetMetadataFolder(filePath);
                __stopwatchForInterceptor.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameForInterceptor, returnValue, __stopwatchForInterceptor.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                // On failure the stopwatch is left running and its time is not logged; only the
                // exception is recorded.
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }

        public bool IsModelGraphicSymbol(string path)
        {
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.GraphicSymbolFolderProvider.IsModelGraphicSymbol";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            __argumentsForInterceptor.Append("string path = ");
            __argumentsForInterceptor.Append(path);
            // The argument text is built and logged before the try, so it is written even when the
            // inner call then throws.
            __argumentsForInterceptor.Append(" ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The bool is returned exactly as the inner provider computed it; this wrapper
                // does not inspect the path itself.
                var returnValue = this.__item0.IsModelGraphicSymbol(path);
                __stopwatchForInterceptor.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, bool, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameForInterceptor, returnValue, __stopwatchForInterceptor.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }

        public string ModelFolder
        {
            get
            {
                // Property getters are logged under their accessor names, get_ModelFolder here,
                // matching the name C# gives the getter method; the argument text is empty.
                const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.GraphicSymbolFolderProvider.get_ModelFolder";
                var __argumentsForInterceptor = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
                var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The stopwatch measures the inner property read, so any work the inner getter
                    // does shows up in the elapsed time.
                    var returnValue = this.__item0.ModelFolder;
                    __stopwatchForInterceptor.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameForInterceptor, returnValue, __stopwatchForInterceptor.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (global::System.Exception __exceptionForInterceptor)
                {
                    // A throwing getter is logged and rethrown, so callers reading the property
                    // see the original exception.
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                    throw;
                }
            }
        }

        public string ProgramFolder
        {
            get
            {
                // ProgramFolder follows the same steps as ModelFolder, with its own accessor name
                // in the log.
                const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.GraphicSymbolFolderProvider.get_ProgramFolder";
                var __argumentsForInterceptor = new global::System.Text.StringBuilder();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
                var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returnValue = this.__item0.ProgramFolder;
                    __stopwatchForInterceptor.Stop();
                    // As with every entry here, the elapsed time is whole milliseconds, so a read
                    // under one millisecond logs 0.
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameForInterceptor, returnValue, __stopwatchForInterceptor.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (global::System.Exception __exceptionForInterceptor)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                    throw;
                }
            }
        }
    }
}
