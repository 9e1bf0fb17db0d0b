/*
 * Wraps another IJointElementForJigSelector and logs each call to SelectJointElementsAndPositions.
 * The call is logged at debug level with the method name and the two value inputs, then timed
 * while the wrapped selector runs. On success the result and elapsed milliseconds are logged; an
 * exception is logged as a warning and rethrown. Every output comes straight from the wrapped
 * call, and none of the out values is logged.
 */
using Eldeza.CadManualTraceRouting.Commands.Jig;
using Eldeza.CadPlatform;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Common.ValueObjects.Common;
using System.Text;
using System;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Diagnostics;
using System.Collections.Generic;

namespace Eldeza.CadManualTraceRouting.Commands.Jig
{
    /// <summary>
    /// Makes the debugger step over this wrapper, so stepping in from a caller lands in the wrapped
    /// selector.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForJointElementForJigSelector : IJointElementForJigSelector
    {
        private readonly IJointElementForJigSelector __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments are checked before either field is set, so a null argument throws before
        /// any field is assigned.
        /// </summary>
        internal CallLoggerForJointElementForJigSelector(IJointElementForJigSelector __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public bool SelectJointElementsAndPositions(
            CadEnvironment cadEnvironment,
            in Position3D currentPoint,
            bool isNotMouseInput,
            out bool drawAxis,
            out JointElementForJig acquiredJointElement,
            out IReadOnlyList<JointElementForJig> jointElementForJigs,
            out IReadOnlyList<Polyline3D> geometryOfNextJointElement,
            out Position3D acquiredCurrentPoint,
            out Position3D acquiredStartPositionCandidate,
            out Position3D acquiredEndPositionCandidate
        )
        {
            // The logged name is this fixed string, not taken from the wrapped instance's runtime
            // type.
            const string methodName = "Eldeza.CadManualTraceRouting.Commands.Jig.JointElementForJigSelector.SelectJointElementsAndPositions";
            var parametersText = new StringBuilder();
            parametersText.Append("Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
            parametersText.Append($"Prisarix.Common.ValueObjects.Common.Position3D currentPoint = {currentPoint} ");
            parametersText.Append($"bool isNotMouseInput = {isNotMouseInput} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, parametersText.ToString());

            // Timing starts after the argument text is built, so formatting the arguments is not
            // counted in the elapsed time.
            var seekWatch = Stopwatch.StartNew();
            try
            {
                var __ret = __item0.SelectJointElementsAndPositions(cadEnvironment, in currentPoint, isNotMouseInput, out drawAxis, out acquiredJointElement, out jointElementForJigs, out geometryOfNextJointElement, out acquiredCurrentPoint, out acquiredStartPositionCandidate, out acquiredEndPositionCandidate);
                seekWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ret, seekWatch.ElapsedMilliseconds);
                return __ret;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace; no elapsed time is logged on this
                // path.
                throw;
            }
        }

        /// <summary>
        /// The interface member forwards to the public method, so a call through either path is
        /// logged once.
        /// </summary>
        bool IJointElementForJigSelector.SelectJointElementsAndPositions(
            CadEnvironment cadEnvironment,
            in Position3D currentPoint,
            bool isNotMouseInput,
            out bool drawAxis,
            out JointElementForJig acquiredJointElement,
            out IReadOnlyList<JointElementForJig> jointElementForJigs,
            out IReadOnlyList<Polyline3D> geometryOfNextJointElement,
            out Position3D acquiredCurrentPoint,
            out Position3D acquiredStartPositionCandidate,
            out Position3D acquiredEndPositionCandidate
        ) => SelectJointElementsAndPositions(
            cadEnvironment,
            currentPoint,
            isNotMouseInput,
            out drawAxis,
            out acquiredJointElement,
            out jointElementForJigs,
            out geometryOfNextJointElement,
            out acquiredCurrentPoint,
            out acquiredStartPositionCandidate,
            out acquiredEndPositionCandidate
        );
    }
}
