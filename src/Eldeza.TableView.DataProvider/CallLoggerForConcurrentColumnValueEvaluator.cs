/*
 * Wraps another column value evaluator and passes every call through to it with the same arguments
 * and result. At debug level it logs the call with its arguments, then the return value with the
 * elapsed milliseconds. If the inner call throws, a warning carrying the exception is logged and
 * the same exception is rethrown, so callers see the wrapped object's behaviour plus log entries.
 * Both dependencies are fixed in the constructor, and the wrapper keeps no other state.
 */
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.TableView.DataProvider
{
    /// <summary>
    /// DebuggerStepThrough lets the debugger step over this layer and straight into the inner call.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentColumnValueEvaluator :
        global::Eldeza.TableView.DataProvider.IConcurrentColumnValueEvaluator
    {
        private readonly global::Eldeza.TableView.DataProvider.IConcurrentColumnValueEvaluator ___value;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both arguments are null-checked before anything is stored, so the methods below can
        /// dereference them without further checks.
        /// </summary>
        internal CallLoggerForConcurrentColumnValueEvaluator(
            global::Eldeza.TableView.DataProvider.IConcurrentColumnValueEvaluator __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            this._logger = logger;
            this.___value = __value;
        }

        /// <summary>
        /// The inner call assigns the out value, and it is passed back untouched; only the bool is
        /// logged, not the string.
        /// </summary>
        public bool TryEvaluate(
            TableViewColumnReflection column,
            IInstanceWithEveryFamily instance,
            IPropertyValueInfoProvider valueInfoProvider,
            [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out string result)
        {
            // The logged name is fixed text, so it stays the same whatever type of object is
            // wrapped.
            string methodName = "Eldeza.TableView.DataProvider.ConcurrentColumnValueEvaluator.TryEvaluate";

            // Each argument is rendered with its ToString, and a null shows as empty text; this
            // text is built on every call, whether or not debug output is enabled.
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.TableView.TableViewColumnReflection column = {column} ");
            arguments.Append($"Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IInstanceWithEveryFamily instance = {instance} ");
            arguments.Append($"Eldeza.ModelsRepository.PropertyValueInfo.IPropertyValueInfoProvider valueInfoProvider = {valueInfoProvider} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            // Timing starts after the entry log and stops before the exit log, so it covers only
            // the inner call.
            Stopwatch stopwatch = Stopwatch.StartNew(); 

            try
            {
                bool result0 = this.___value.TryEvaluate(column, instance, valueInfoProvider, out result);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, result0, stopwatch.ElapsedMilliseconds);
                return result0;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName, ex);
                // A bare throw keeps the original stack trace; no elapsed time is logged on this
                // path.
                throw;
            }
        }

        public string EvaluateOrGetError(
            TableViewColumnReflection column,
            IInstanceWithEveryFamily instance,
            IPropertyValueInfoProvider valueInfoProvider)
        {
            string methodName = "Eldeza.TableView.DataProvider.ConcurrentColumnValueEvaluator.EvaluateOrGetError";

            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.TableView.TableViewColumnReflection column = {column} ");
            arguments.Append($"Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IInstanceWithEveryFamily instance = {instance} ");
            arguments.Append($"Eldeza.ModelsRepository.PropertyValueInfo.IPropertyValueInfoProvider valueInfoProvider = {valueInfoProvider} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew(); 

            try
            {
                string result0 = this.___value.EvaluateOrGetError(column, instance, valueInfoProvider);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, result0, stopwatch.ElapsedMilliseconds);
                return result0;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName, ex);
                throw;
            }
        }
    }
}
