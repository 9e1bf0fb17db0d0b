/*
 * Wraps another IMaskSubstringExtractor and logs each call made through it. TryCreateMaskSubstring
 * and the Prefix getter each write a Debug entry with the method name and arguments, then forward
 * the call to the wrapped instance. After that they write a Debug entry with the result and
 * elapsed milliseconds, or a Warning with the exception before rethrowing it. Results and the out
 * value pass through unchanged, and the logged names refer to SumMaskSubstringExtractor.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Substrings;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors {
    //*** CS.CallLogger.customImplementation ***
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForSumMaskSubstringExtractor : IMaskSubstringExtractor {
        private readonly ILogger _logger;
        //*** CS.CallLogger.customImplementation ***

        private readonly IMaskSubstringExtractor __item0;

        /// <summary>
        /// Both arguments must be non-null, and __value becomes the instance that every call is
        /// forwarded to.
        /// </summary>
        internal CallLoggerForSumMaskSubstringExtractor(IMaskSubstringExtractor __value, ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        /// <inheritdoc/>
        public bool TryCreateMaskSubstring(MaskWithDependencies mask, int index, CountersNames countersNames, [MaybeNullWhen(false)] out IMaskSubstring maskSubstring) {
            // This fixed name fills the MethodName placeholder in each entry written for this
            // call.
            string __MethodName = "Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors.SumMaskSubstringExtractor.TryCreateMaskSubstring";
            // The argument text is built before logging, so each argument's ToString runs on every
            // call at any log level. For index 0 the text contains "int index = 0 " with a
            // trailing space.
            var __Arguments = new StringBuilder();
            __Arguments.Append($"Eldeza.TableView.DataProvider.MaskWithDependencies mask = {mask} ");
            __Arguments.Append($"int index = {index} ");
            __Arguments.Append($"Eldeza.TableView.Visualization.CountersNames countersNames = {countersNames} ");
            //*** CS.CallLogger.LogBefore ***
            _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            // Started after the first entry so that logging time is not counted.
            var __Stopwatch = Stopwatch.StartNew();
            try {
                //*** CS.CallLogger.MethodHandleResultSuccess ***
                bool ReturnValue = __item0.TryCreateMaskSubstring(mask, index, countersNames, out maskSubstring);
                // Stopped before logging, so the reported time covers only the inner call.
                // ElapsedMilliseconds gives whole milliseconds, so a 0.4 ms call reports 0.
                __Stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, ReturnValue, __Stopwatch.ElapsedMilliseconds);
                return ReturnValue;
            } catch (Exception __Exception) {
                // On failure no returns entry is written, and throw passes the same exception
                // object on to the caller.
                _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __Exception);
                throw;
            }
        }

        /// <inheritdoc/>
        public char Prefix {
            get {
                string __MethodName = "Eldeza.TableView.Visualization.Implementation.MaskSubstringExtractors.SumMaskSubstringExtractor.get_Prefix";
                // The getter takes no arguments, so this builder stays empty and the first entry
                // shows an empty Arguments value.
                var __Arguments = new StringBuilder();
                //*** CS.CallLogger.LogBefore ***
                _logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
                var __Stopwatch = Stopwatch.StartNew();
                try {
                    //*** CS.CallLogger.PropertyGetterHandleResult ***
                    var ReturnValue = __item0.Prefix;
                    __Stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, ReturnValue, __Stopwatch.ElapsedMilliseconds);
                    return ReturnValue;
                } catch (Exception __Exception) {
                    _logger.Warning("{MethodName} throws {@Exception}", __MethodName, __Exception);
                    throw;
                }
            }
        }

    }
}
