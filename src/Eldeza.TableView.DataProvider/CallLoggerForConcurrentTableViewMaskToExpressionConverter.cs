/*
 * Wraps a mask-to-expression converter, forwarding GetOrCreateExpressionByMask with the mask
 * unchanged and returning the inner result as is. It logs the call and the mask at debug level,
 * then the result and elapsed milliseconds. If the call throws, it logs a warning with the
 * exception, which is then rethrown.
 */
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.TableView.DataProvider
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentTableViewMaskToExpressionConverter :
        global::Eldeza.TableView.DataProvider.IConcurrentTableViewMaskToExpressionConverter
    {
        private readonly global::Eldeza.TableView.DataProvider.IConcurrentTableViewMaskToExpressionConverter ___value;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Rejects a null inner converter or logger before storing either.
        /// </summary>
        internal CallLoggerForConcurrentTableViewMaskToExpressionConverter(
            global::Eldeza.TableView.DataProvider.IConcurrentTableViewMaskToExpressionConverter __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            this._logger = logger;
            this.___value = __value;
        }

        public global::Eldeza.TableView.DataProvider.IPartiallyConvertedToExpressionMask GetOrCreateExpressionByMask(MaskWithDependencies tableViewMask)
        {
            string methodName = "Eldeza.TableView.DataProvider.ConcurrentTableViewMaskToExpressionConverter.GetOrCreateExpressionByMask";

            StringBuilder arguments = new StringBuilder();
            // The mask is logged through its ToString; a null mask shows as empty text and is
            // still forwarded.
            arguments.Append($"Eldeza.TableView.DataProvider.MaskWithDependencies tableViewMask = {tableViewMask} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            // Covers only the inner call; the exit log happens after the stopwatch stops.
            Stopwatch stopwatch = Stopwatch.StartNew(); 

            try
            {
                global::Eldeza.TableView.DataProvider.IPartiallyConvertedToExpressionMask result0 = this.___value.GetOrCreateExpressionByMask(tableViewMask);
                stopwatch.Stop();
                // The returned object is logged as is, through its ToString.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, result0, stopwatch.ElapsedMilliseconds);
                return result0;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName, ex);
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
