/*
 * Wraps an IToIfcValueConvertersSchema so that reading any of its three properties is logged. Each
 * getter logs the call at debug level, times the read of the same property on the wrapped instance
 * with a stopwatch, logs the returned value with the elapsed milliseconds, and returns it. If the
 * wrapped getter throws, the exception is logged as a warning and rethrown, so callers see the
 * same failure. The only state is the wrapped instance and the logger, both set in the
 * constructor.
 */
using Prisarix.Common.Logging;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these wrappers and go straight into the
    /// wrapped schema.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    sealed class CallLoggerForToIfc4ValueConvertersSchema : global::Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.IToIfcValueConvertersSchema
    {
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// The wrapped schema; every property read is forwarded to it.
        /// </summary>
        private readonly global::Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.IToIfcValueConvertersSchema __item0;
        /// <summary>
        /// Both arguments are checked before they are stored, so the getters use them without
        /// further null checks.
        /// </summary>
        internal CallLoggerForToIfc4ValueConvertersSchema(global::Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.IToIfcValueConvertersSchema __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        public global::Eldeza.ModelsRepository.DataProvider.IfcVersion SchemaVersion
        {
            get
            {
                // The logged name refers to the wrapped schema's property accessor and not to this
                // proxy class.
                const string methodName = "Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.ToIfc4ValueConvertersSchema.get_SchemaVersion";
                // A property get has no parameters, so nothing is ever appended to this builder,
                // and the Arguments placeholder receives its empty text.
                global::System.Text.StringBuilder __PARAMETERSBUILDER__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, __PARAMETERSBUILDER__.ToString());
                // Timing starts after the call is logged, so the elapsed value covers only the
                // forwarded read.
                global::System.Diagnostics.Stopwatch __STOPWATCH__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returning = __item0.SchemaVersion;
                    __STOPWATCH__.Stop();
                    // ElapsedMilliseconds counts whole milliseconds, so a read shorter than one
                    // millisecond is logged as 0.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returning, __STOPWATCH__.ElapsedMilliseconds);
                    return returning;
                }
                catch (global::System.Exception __EXCEPTION__)
                {
                    // On this path the stopwatch is not stopped and no time is logged; the bare
                    // throw keeps the original stack trace.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __EXCEPTION__);
                    throw;
                }
            }
        }
        /// <summary>
        /// Uses the same log, time and rethrow pattern as SchemaVersion, forwarding
        /// DefaultIfcTypeByValueType.
        /// </summary>
        public global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<global::System.Type, global::System.Type> DefaultIfcTypeByValueType
        {
            get
            {
                const string methodName = "Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.ToIfc4ValueConvertersSchema.get_DefaultIfcTypeByValueType";
                global::System.Text.StringBuilder __PARAMETERSBUILDER__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, __PARAMETERSBUILDER__.ToString());
                global::System.Diagnostics.Stopwatch __STOPWATCH__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returning = __item0.DefaultIfcTypeByValueType;
                    __STOPWATCH__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returning, __STOPWATCH__.ElapsedMilliseconds);
                    return returning;
                }
                catch (global::System.Exception __EXCEPTION__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __EXCEPTION__);
                    throw;
                }
            }
        }
        /// <summary>
        /// The same pattern again for IfcTypesByValueType; the dictionary object itself is passed
        /// as the logged return value, so its appearance depends on how the logger renders it.
        /// </summary>
        public global::Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<global::System.Type, global::Prisarix.Collections.WriteProtected.Constant.List.ConstantList<global::System.Type>> IfcTypesByValueType
        {
            get
            {
                const string methodName = "Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.ToIfc4ValueConvertersSchema.get_IfcTypesByValueType";
                global::System.Text.StringBuilder __PARAMETERSBUILDER__ = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, __PARAMETERSBUILDER__.ToString());
                global::System.Diagnostics.Stopwatch __STOPWATCH__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returning = __item0.IfcTypesByValueType;
                    __STOPWATCH__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returning, __STOPWATCH__.ElapsedMilliseconds);
                    return returning;
                }
                catch (global::System.Exception __EXCEPTION__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __EXCEPTION__);
                    throw;
                }
            }
        }
    }
}
