/*
 * Wraps a tree item validator and logs each DoesTreeItemHaveErrors call. It writes a debug entry
 * with the method name and argument before the call, and one with the result and elapsed
 * milliseconds after it. If the inner validator throws, it logs a warning and rethrows the
 * exception. The result and the error out value come unchanged from the wrapped validator.
 */
#pragma warning disable
namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders
{
    using System;
    using System.Text;
    // Prisarix.Common.Logging.LoggerExtensions
    using global::Prisarix.Common.Logging;

    /// <summary>
    /// The debugger steps through this wrapper instead of stopping in it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentIfcMappingProfileTreeItemValidator : IConcurrentIfcMappingProfileTreeItemValidator
    {
        private readonly IConcurrentIfcMappingProfileTreeItemValidator __item0;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentIfcMappingProfileTreeItemValidator(IConcurrentIfcMappingProfileTreeItemValidator __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }

        public Boolean DoesTreeItemHaveErrors(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item, out String error)
        {
            // The logged name is that of the wrapped validator's method, not of this wrapper, so
            // log entries point at the implementation doing the work.
            String methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders.ConcurrentIfcMappingProfileTreeItemValidator.DoesTreeItemHaveErrors";
            var logMessageBuilder = new StringBuilder();
            logMessageBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem item = {item} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, logMessageBuilder.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.DoesTreeItemHaveErrors(item, out error);
                __stopwatch.Stop();
                // ElapsedMilliseconds counts whole milliseconds, so a call taking 0.4 ms is logged
                // as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, __stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(Exception ex)
            {
                // No timing is logged on failure. A bare throw rethrows the same exception with
                // its original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
