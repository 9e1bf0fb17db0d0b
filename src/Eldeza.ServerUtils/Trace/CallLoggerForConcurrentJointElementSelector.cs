/*
 * Logs calls to a joint-element selector by wrapping it. SelectDistinctByGeometry writes its input
 * to the Debug log, forwards the same list to the wrapped selector, then logs the returned list
 * together with the elapsed whole milliseconds. Exceptions from the wrapped selector are logged at
 * Warning level and rethrown unchanged.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.Trace
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentJointElementSelector : IConcurrentJointElementSelector
    {
        /// <summary>
        /// The wrapped selector that does the actual selection; it is assigned once in the
        /// constructor.
        /// </summary>
        private readonly IConcurrentJointElementSelector __item0;

        private readonly ILogger _logger;

        internal CallLoggerForConcurrentJointElementSelector(IConcurrentJointElementSelector __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = __value;
        }

        public ConstantList<Eldeza.Geometry.Axes.JointElement> SelectDistinctByGeometry(IReadOnlyList<Eldeza.Geometry.Axes.JointElement> jointElements)
        {
            var __operation = $"Eldeza.ServerUtils.Trace.ConcurrentJointElementSelector.{nameof(SelectDistinctByGeometry)}";

            var __arguments = new StringBuilder();

            // The list is rendered through its own ToString, so the log shows whatever that type
            // prints rather than each joint element.
            __arguments.Append($"System.Collections.Generic.IReadOnlyList<Eldeza.Geometry.Axes.JointElement> {nameof(jointElements)} = {jointElements} ");

            _logger.Debug<string, string>("{MethodName} is called {Arguments}", __operation, __arguments.ToString());

            var __stopWatch = Stopwatch.StartNew();

            try
            {
                var __returnValue = __item0.SelectDistinctByGeometry(jointElements);

                __stopWatch.Stop();
                // The returned list goes to the logger as a typed argument and is then given back
                // to the caller unchanged.
                _logger.Debug<string, ConstantList<Eldeza.Geometry.Axes.JointElement>, long>("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operation, __returnValue, __stopWatch.ElapsedMilliseconds);

                return __returnValue;
            }
            catch (Exception __ex)
            {
                _logger.Warning<string, Exception>("{MethodName} throws {@Exception}", __operation, __ex);
                throw;
            }
        }
    }
}
