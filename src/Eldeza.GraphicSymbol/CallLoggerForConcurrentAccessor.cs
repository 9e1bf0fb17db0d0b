/*
 * Wraps one object that is both an IConcurrentAccessor and an IDisposable and forwards each call
 * to it unchanged, writing debug log entries around every forward. Each method follows the same
 * path. It builds an argument text, logs the call and times the inner call with a Stopwatch. It
 * then logs the result and elapsed whole milliseconds, or logs a warning and rethrows the same
 * exception. The wrapper keeps no state besides the inner references and the logger, and it adds
 * no locking of its own.
 */
namespace Eldeza.GraphicSymbol
{
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentAccessor : System.IDisposable, global::Eldeza.GraphicSymbol.IConcurrentAccessor
    {
        /// <summary>
        /// __item0 and __item1 hold the same object seen through two interfaces; reads and writes
        /// go to __item0, Dispose to __item1.
        /// </summary>
        private readonly global::Eldeza.GraphicSymbol.IConcurrentAccessor __item0;
        private readonly global::System.IDisposable __item1;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    
        /// <summary>
        /// __value is typed as object so one instance can supply both interfaces; the explicit
        /// casts throw InvalidCastException at construction if it lacks either, instead of failing
        /// on the first call.
        /// </summary>
        internal CallLoggerForConcurrentAccessor(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (global::Eldeza.GraphicSymbol.IConcurrentAccessor)__value;
            this.__item1 = (global::System.IDisposable)__value;
        }
    
        public T PerformWithReadAccess<T>(global::System.Func<T> func)
        {
            // Log entries carry the inner class's method name, not this wrapper's, so searches
            // should use ConcurrentAccessor.
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.ConcurrentAccessor.PerformWithReadAccess";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            __argumentsForInterceptor.Append("System.Func<T> func = ");
            // Append(object) writes the delegate's ToString, which for a Func is its type name,
            // not the target method; a null func appends nothing.
            __argumentsForInterceptor.Append(func);
            __argumentsForInterceptor.Append(" ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            // The stopwatch starts after the call entry is written, so building and logging the
            // argument text is not counted in the elapsed time.
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = this.__item0.PerformWithReadAccess<T>(func);
                __stopwatchForInterceptor.Stop();
                // ElapsedMilliseconds truncates to whole milliseconds, so a 0.8 ms call logs 0;
                // the stopwatch is stopped before this entry, so writing it is not timed either.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, T, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameForInterceptor, returnValue, __stopwatchForInterceptor.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                // On failure no elapsed time is logged; the warning carries the exception and the
                // bare throw rethrows it with its original stack trace, so callers see the same
                // exception as without the wrapper.
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }
    
        public void PerformWithWriteAccess(global::System.Action action)
        {
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.ConcurrentAccessor.PerformWithWriteAccess";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            __argumentsForInterceptor.Append("System.Action action = ");
            __argumentsForInterceptor.Append(action);
            __argumentsForInterceptor.Append(" ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item0.PerformWithWriteAccess(action);
                __stopwatchForInterceptor.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, long>(this._logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameForInterceptor, __stopwatchForInterceptor.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }
    
        public void Dispose()
        {
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.ConcurrentAccessor.Dispose";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item1.Dispose();
                __stopwatchForInterceptor.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, long>(this._logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameForInterceptor, __stopwatchForInterceptor.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }
    }
}
