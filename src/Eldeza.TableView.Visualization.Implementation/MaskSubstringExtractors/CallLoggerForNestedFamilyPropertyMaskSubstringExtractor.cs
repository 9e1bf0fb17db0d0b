/*
 * Logging proxy around any mask substring extractor, fixed at construction together with the
 * logger. Each call is announced at Debug with its arguments and then delegated. The inner call is
 * timed, and its return value and elapsed milliseconds are logged. Exceptions are recorded at
 * Warning and rethrown, so the proxy never changes what the inner extractor returns or throws.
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
    internal sealed class CallLoggerForNestedFamilyPropertyMaskSubstringExtractor : IMaskSubstringExtractor
    {
        /// <summary>
        /// The target of every forwarded call. The proxy never alters its output.
        /// </summary>
        private readonly IMaskSubstringExtractor _inner;
        private readonly ILogger _logger;

        internal CallLoggerForNestedFamilyPropertyMaskSubstringExtractor(IMaskSubstringExtractor inner, ILogger logger)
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
            // Constant label used in all three log entries of this method, whatever the inner
            // instance actually is.
            const string methodName =
                "Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors.NestedFamilyPropertyMaskSubstringExtractor.TryCreateMaskSubstring";

            // Builds a single argument string from each parameter's interpolated text. The out
            // parameter is left out because it has no value yet.
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.TableView.DataProvider.MaskWithDependencies mask = {mask} ");
            arguments.Append($"int index = {index} ");
            arguments.Append($"Eldeza.TableView.Visualization.CountersNames countersNames = {countersNames} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _inner.TryCreateMaskSubstring(mask, index, countersNames, out maskSubstring);
                // Stopping before the Debug call keeps the logging cost out of the reported
                // milliseconds.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // The exception propagates unchanged, so callers can still catch the original
                // type.
                throw;
            }
        }

        public char Prefix
        {
            get
            {
                const string methodName =
                    "Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors.NestedFamilyPropertyMaskSubstringExtractor.get_Prefix";

                // The empty builder gives an empty argument string, since a property getter
                // receives no parameters.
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
