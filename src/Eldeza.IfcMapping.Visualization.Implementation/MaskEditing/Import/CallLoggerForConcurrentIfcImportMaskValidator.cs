/*
 * Wraps an IConcurrentIfcImportMaskValidator and logs each TryGetError call at debug level. The
 * mask and result type are formatted into one argument string before the call. The inner validator
 * is then timed with a stopwatch, and its return value and elapsed milliseconds are logged
 * afterwards. Exceptions from the inner call are logged as a warning and rethrown, so callers get
 * the same result, out value and exceptions as from the wrapped validator.
 */
using Eldeza.IfcMapping;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this wrapper's code when stepping into
    /// TryGetError.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentIfcImportMaskValidator
        : global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IConcurrentIfcImportMaskValidator
    {
        
        private readonly global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IConcurrentIfcImportMaskValidator __item0;
        
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        
        internal CallLoggerForConcurrentIfcImportMaskValidator(global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IConcurrentIfcImportMaskValidator __value, global::Prisarix.Common.Logging.ILogger logger) 
        {
            // Both arguments are rejected when null, so TryGetError can use __item0 and _logger
            // without further checks.
            Guard.ThrowIf.Argument.IsNull((global::Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.IConcurrentIfcImportMaskValidator) __value, "__value");
            Guard.ThrowIf.Argument.IsNull((global::Prisarix.Common.Logging.ILogger) logger, "logger");
            this._logger = logger;
            this.__item0 = __value;
        }
        
        public bool TryGetError(global::Eldeza.IfcMapping.IfcMappingPropertyImportMask mask, global::Eldeza.ModelsRepository.DataProvider.ITypeDefinition resultType, out string error)
        {
                const string MethodName = "Eldeza.IfcMapping.Visualization.Implementation.MaskEditing.Import.ConcurrentIfcImportMaskValidator.TryGetError";
                var arguments = new StringBuilder();
                // Both values are formatted through their ToString, and a null argument shows as
                // an empty value rather than failing.
                arguments.Append($"Eldeza.IfcMapping.IfcMappingPropertyImportMask mask = {mask} ");
                arguments.Append($"Eldeza.ModelsRepository.DataProvider.ITypeDefinition resultType = {resultType} ");
                this._logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The out error is assigned only by the inner validator, and the elapsed time
                    // is logged only when the call returns normally.
                    var returnValue = this.__item0.TryGetError(mask, resultType, out error);
                    stopwatch.Stop();
                    this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (global::System.Exception e)
                {
                    this._logger.Warning("{MethodName} throws {@Exception}", MethodName, e);
                    // A bare throw rethrows the exception with its original stack trace after the
                    // warning is logged.
                    throw;
                }
        }
    }
}
