/*
 * Forwards each of the three storage calls unchanged to a wrapped instance and logs around it.
 * Each method logs the call at Debug, times the forwarded call with a stopwatch, then logs the
 * elapsed milliseconds at Debug, along with the result for the two non-void methods. On an
 * exception it logs at Warning and rethrows. The logged method names are fixed strings that name
 * the wrapped class, not this proxy, so log entries read as if the inner storage were called
 * directly.
 */
#region Auto-generated classes for interception

namespace Eldeza.CadContextMenu
{ 
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentMenuGroupedOrderingStorage : IConcurrentMenuGroupedOrderingStorage
    {
        /// <summary>
        /// The instance every call is forwarded to. It is set once in the constructor and never
        /// replaced.
        /// </summary>
        private readonly IConcurrentMenuGroupedOrderingStorage __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        
        /// <summary>
        /// Both arguments pass through the null guard before any field is assigned.
        /// </summary>
        internal CallLoggerForConcurrentMenuGroupedOrderingStorage(IConcurrentMenuGroupedOrderingStorage __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.CadContextMenu.MenuGroupedOrderingEntry> LoadEntries()
        {
            var methodName = "Eldeza.CadContextMenu.ConcurrentMenuGroupedOrderingStorage.LoadEntries";
            // The builder stays empty because LoadEntries takes no parameters, so the Arguments
            // value in the "is called" entry is empty text.
            var arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            
            // The timing starts after the first log call, so only the forwarded call and nothing
            // before it is measured.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.LoadEntries();
                
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception ex)
            {
                // Logged at Warning rather than Error, then rethrown with a bare throw so callers
                // get the original exception and stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        public void SaveEntries(global::System.Collections.Generic.IReadOnlyList<global::Eldeza.CadContextMenu.MenuGroupedOrderingEntry> entries)
        {
            var methodName = "Eldeza.CadContextMenu.ConcurrentMenuGroupedOrderingStorage.SaveEntries";
            var arguments = new global::System.Text.StringBuilder();
            // The list is interpolated into text, so the log shows its ToString result rather than
            // the entries; a null list shows as nothing after the "=".
            arguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.CadContextMenu.MenuGroupedOrderingEntry> entries = {entries} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item0.SaveEntries(entries);
                
                stopwatch.Stop();
                // The method is void, so only the elapsed time is logged.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        public bool IsFileExists()
        {
            var methodName = "Eldeza.CadContextMenu.ConcurrentMenuGroupedOrderingStorage.IsFileExists";
            var arguments = new global::System.Text.StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.IsFileExists();
                
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
#endregion
