/*
 * Wraps an IConcurrentTableViewMaskToSubstringsConverter so that each call is logged. The proxy
 * writes a debug entry with the method name and the argument text, then forwards the call to the
 * wrapped converter. It then logs the result with the elapsed milliseconds, or, if the call
 * throws, logs a warning and rethrows. Arguments and results pass through unchanged, and the only
 * state is the wrapped converter and the logger set at construction.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Interceptors;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Substrings;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTableViewMaskToSubstringsConverter : IConcurrentTableViewMaskToSubstringsConverter
    {
        /// <summary>
        /// The converter that receives every forwarded call; it is set once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly IConcurrentTableViewMaskToSubstringsConverter __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments are checked for null before either field is assigned.
        /// </summary>
        internal CallLoggerForConcurrentTableViewMaskToSubstringsConverter(IConcurrentTableViewMaskToSubstringsConverter __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public ConstantList<IMaskSubstring> SplitToSubstrings(MaskWithDependencies mask, CountersNames countersNames)
        {
            // The logged name is a fixed string that names the wrapped implementation's method
            // rather than this proxy's type, so log entries read as if the converter itself had
            // been called.
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewMaskToSubstringsConverter.SplitToSubstrings";
            StringBuilder arguments = new StringBuilder();
            // Interpolation calls ToString on mask and on countersNames, so the log shows however
            // those types render themselves; each entry ends with a space to separate it from the
            // next.
            arguments.Append($"Eldeza.TableView.DataProvider.MaskWithDependencies mask = {mask} ");
            arguments.Append($"Eldeza.TableView.Visualization.CountersNames countersNames = {countersNames} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // The stopwatch starts after the entry log has been written, so building the argument
            // text is not counted in the elapsed time.
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                ConstantList<IMaskSubstring> result = __item0.SplitToSubstrings(mask, countersNames);
                stopwatch.Stop();
                // ElapsedMilliseconds is a whole number, so a call that takes 0.8 ms is logged as
                // 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // On failure the warning carries no elapsed time, and the bare throw rethrows the
                // same exception with its original stack trace, so callers see exactly what the
                // converter threw.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Follows the same pattern as SplitToSubstrings, with the substring list as the only
        /// logged argument and the rebuilt mask as the logged result.
        /// </summary>
        public MaskWithDependencies BuildTableViewMask(ConstantList<IMaskSubstring> maskSubstrings)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewMaskToSubstringsConverter.BuildTableViewMask";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.TableView.Visualization.Substrings.IMaskSubstring> maskSubstrings = {maskSubstrings} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                MaskWithDependencies result = __item0.BuildTableViewMask(maskSubstrings);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
