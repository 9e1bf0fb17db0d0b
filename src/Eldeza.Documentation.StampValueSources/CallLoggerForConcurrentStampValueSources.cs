/*
 * Wraps another stamp value source object and passes each call through to it, logging around the
 * call. Both members follow the same steps: log the member name and arguments at debug level, time
 * the inner call, then log the result and elapsed milliseconds. If the call throws, the exception
 * is logged as a warning and rethrown unchanged. Neither constructor argument may be null.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using System.Linq.Expressions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Documentation.StampValueSources
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentStampValueSources
        : IConcurrentStampValueSources
    {
        /// <summary>
        /// The wrapped instance that receives every call. It is set once in the constructor.
        /// </summary>
        private readonly IConcurrentStampValueSources __item0;
        private readonly ILogger _logger;
        internal CallLoggerForConcurrentStampValueSources(
            IConcurrentStampValueSources __value,
            ILogger logger)
        {
                Guard.ThrowIf
                        .Argument
                        .IsNull(__value, "__value");
                  Guard.ThrowIf
                        .Argument
                        .IsNull(logger, "logger");

                _logger = logger;
                __item0 = __value;

        }

        public ConstantDictionary<
            DataValueFieldId,
            string
        > ReadTexts(
            IPredefinedFamilyFacade facade)
        {
            // This is the full name of the wrapped implementation's method, not of this proxy, so
            // the log entries name the member that does the work.
            const string methodName = "Eldeza.Documentation.StampValueSources.ConcurrentStampValueSources.ReadTexts";
            var arguments = new StringBuilder();
            // The facade is written with its own ToString through string interpolation. A null
            // facade leaves the text after "=" empty.
            arguments.Append($"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade facade = {facade} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());


            // The stopwatch starts after the call is logged, so the elapsed time covers only the
            // inner call.
            var watch = Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.ReadTexts(facade);

                // The stopwatch is stopped before logging so that logging is not counted. When the
                // call throws, no elapsed time is reported.
                watch.Stop();
                _logger.Debug(
                    "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    returnValue, watch.ElapsedMilliseconds);

                return returnValue;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the inner failure as if nothing sat in between.
                throw;
            }
        }
        
        public ConstantList<StampValueSource> AssignableSources
        {
            get
            {
                const string methodName = "Eldeza.Documentation.StampValueSources.ConcurrentStampValueSources.get_AssignableSources";
                // The getter takes no arguments, so the logged Arguments value is always an empty
                // string.
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());


                var watch = Stopwatch.StartNew();
                try
                {
                    var returnValue = __item0.AssignableSources;

                    watch.Stop();
                    _logger.Debug(
                        "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                        methodName,
                        returnValue, watch.ElapsedMilliseconds);

                    return returnValue;
                }
                catch(Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }

            }
        }

    }
}
