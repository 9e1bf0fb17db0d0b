/*
 * Wraps another mask substring extractor and logs every call to it. Each member first writes a
 * Debug entry with a fixed method label and the formatted arguments. It then times the inner call
 * with a Stopwatch and logs the result together with the elapsed milliseconds. A failure is logged
 * at Warning level and rethrown, so callers get the same result, out value and exception as from
 * the inner extractor.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Substrings;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForCounterMaskSubstringExtractor : IMaskSubstringExtractor
    {
        /// <summary>
        /// Every call is forwarded to this extractor, and its result and out value pass through
        /// unchanged.
        /// </summary>
        private readonly IMaskSubstringExtractor _inner;
        private readonly ILogger _logger;

        internal CallLoggerForCounterMaskSubstringExtractor(IMaskSubstringExtractor inner, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(inner, nameof(inner));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _inner = inner;
        }

        public bool TryCreateMaskSubstring(
            MaskWithDependencies mask,
            int index,
            CountersNames countersNames,
            [MaybeNullWhen(false)] out IMaskSubstring maskSubstring)
        {
            // Fixed label written with each entry. It is not derived from the type of the instance
            // passed in as inner.
            const string methodName =
                "Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors.CounterMaskSubstringExtractor.TryCreateMaskSubstring";

            // Each argument is rendered by interpolation and followed by a space, giving for
            // example "int index = 2 " in the middle of the string.
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.TableView.DataProvider.MaskWithDependencies mask = {mask} ");
            arguments.Append($"int index = {index} ");
            arguments.Append($"Eldeza.TableView.Visualization.CountersNames countersNames = {countersNames} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _inner.TryCreateMaskSubstring(mask, index, countersNames, out maskSubstring);
                // The stopwatch is stopped before logging, so the logged time covers only the
                // inner call.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw rethrows the same exception with its stack trace intact, and no
                // return entry is logged on this path.
                throw;
            }
        }

        public char Prefix
        {
            get
            {
                const string methodName =
                    "Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors.CounterMaskSubstringExtractor.get_Prefix";

                // The getter has no arguments, so the logged argument string is empty.
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var prefix = _inner.Prefix;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, prefix, stopwatch.ElapsedMilliseconds);
                    return prefix;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
