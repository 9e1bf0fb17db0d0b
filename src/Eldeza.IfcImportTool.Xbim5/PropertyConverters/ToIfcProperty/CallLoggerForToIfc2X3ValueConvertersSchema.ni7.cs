/*
 * Wraps an IToIfcValueConvertersSchema and forwards each of its three property reads to the
 * wrapped object. Each read is logged at debug level on entry, and again on return with the value
 * and the elapsed milliseconds. If the wrapped getter throws, the exception is logged at warning
 * level and rethrown. The wrapped schema and the logger are set once in the constructor and shared
 * by all getters. Nothing is cached, so every read reaches the wrapped schema.
 */
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Text;
using System.Diagnostics;
using Eldeza.Interceptors;

namespace Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty
{

    /// <summary>
    /// The debugger steps over these forwarding getters, so stepping into a property lands in the
    /// wrapped schema's code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForToIfc2X3ValueConvertersSchema : IToIfcValueConvertersSchema
    {
        /// <summary>
        /// The schema that every getter forwards to; it is fixed for the life of the proxy.
        /// </summary>
        private readonly IToIfcValueConvertersSchema __item0;
        private readonly ILogger? _logger;

        #region Constructors

        internal CallLoggerForToIfc2X3ValueConvertersSchema(IToIfcValueConvertersSchema __value, ILogger? logger)
        {
            // Both arguments are rejected when null, so a constructed proxy always has a target
            // and a logger.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = __value;
        }

        #endregion

        #region Implementation of IToIfcValueConvertersSchema

        public IfcVersion SchemaVersion
        {
            get
            {
                // The logged name is the wrapped class's getter, not this proxy's, so log entries
                // read as calls on ToIfc2X3ValueConvertersSchema.
                const String __methodName = "Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.ToIfc2X3ValueConvertersSchema.get_SchemaVersion";

                // A property getter has no arguments, so the builder stays empty and "{Arguments}"
                // is logged as an empty string.
                var __arguments = new StringBuilder();

                _logger?.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                // Timing starts after the entry log, so the measured time covers only the
                // forwarded read.
                var __stopwatch = Stopwatch.StartNew();

                try
                {
                    var __returnValue = __item0.SchemaVersion;

                    // The stopwatch is stopped before the return log so that logging time is not
                    // counted; when the read throws, no elapsed time is logged.
                    __stopwatch.Stop();

                    _logger?.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);

                    return __returnValue;
                }
                catch (Exception __ex)
                {
                    _logger?.Warning("{MethodName} throws {@Exception}", __methodName, __ex);

                    // A bare throw rethrows the same exception with its stack trace, so callers
                    // see the same failure they would get without the proxy.
                    throw;
                }
            }
        }

        public ConstantDictionary<Type, Type> DefaultIfcTypeByValueType
        {
            get
            {
                const String __methodName = "Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.ToIfc2X3ValueConvertersSchema.get_DefaultIfcTypeByValueType";

                var __arguments = new StringBuilder();

                _logger?.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var __stopwatch = Stopwatch.StartNew();

                try
                {
                    // Same sequence as SchemaVersion; the dictionary instance from the wrapped
                    // schema is returned as is.
                    var __returnValue = __item0.DefaultIfcTypeByValueType;

                    __stopwatch.Stop();

                    _logger?.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);

                    return __returnValue;
                }
                catch (Exception __ex)
                {
                    _logger?.Warning("{MethodName} throws {@Exception}", __methodName, __ex);

                    throw;
                }
            }
        }

        public ConstantDictionary<Type, ConstantList<Type>> IfcTypesByValueType
        {
            get
            {
                const String __methodName = "Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty.ToIfc2X3ValueConvertersSchema.get_IfcTypesByValueType";

                var __arguments = new StringBuilder();

                _logger?.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var __stopwatch = Stopwatch.StartNew();

                try
                {
                    // Same sequence again; the returned dictionary maps each source type to the
                    // list of all IFC types it can be converted to.
                    var __returnValue = __item0.IfcTypesByValueType;

                    __stopwatch.Stop();

                    _logger?.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopwatch.ElapsedMilliseconds);

                    return __returnValue;
                }
                catch (Exception __ex)
                {
                    _logger?.Warning("{MethodName} throws {@Exception}", __methodName, __ex);

                    throw;
                }
            }
        }

        #endregion

    }

}
