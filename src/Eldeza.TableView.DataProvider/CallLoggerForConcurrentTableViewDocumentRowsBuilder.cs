/*
 * Wraps a document rows builder and forwards Build unchanged, logging its arguments on entry and
 * the returned rows with elapsed milliseconds on exit; on failure it logs the exception as a
 * warning and then rethrows it.
 */
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Eldeza.TableView.DataProvider
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentTableViewDocumentRowsBuilder :
        global::Eldeza.TableView.DataProvider.IConcurrentTableViewDocumentRowsBuilder
    {
        private readonly global::Eldeza.TableView.DataProvider.IConcurrentTableViewDocumentRowsBuilder ___value;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Null arguments fail here, so a wrapper never holds a null dependency.
        /// </summary>
        internal CallLoggerForConcurrentTableViewDocumentRowsBuilder(
            global::Eldeza.TableView.DataProvider.IConcurrentTableViewDocumentRowsBuilder __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            this._logger = logger;
            this.___value = __value;
        }

        public global::Eldeza.TableView.TableViewDocumentRows Build(
            TableViewTreeStructure tableViewTreeStructure,
            CancellationToken cancellationToken)
        {
            string methodName = "Eldeza.TableView.DataProvider.ConcurrentTableViewDocumentRowsBuilder.Build";

            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.TableView.DataProvider.Tree.TableViewTreeStructure tableViewTreeStructure = {tableViewTreeStructure} ");
            // CancellationToken does not override ToString, so this logs only its type name, not
            // whether cancellation was requested.
            arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            Stopwatch stopwatch = Stopwatch.StartNew(); 

            try
            {
                // The token goes to the inner builder unchanged; this layer never checks it
                // itself.
                global::Eldeza.TableView.TableViewDocumentRows result0 = this.___value.Build(tableViewTreeStructure, cancellationToken);
                stopwatch.Stop();
                // The returned rows are logged through their ToString.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, result0, stopwatch.ElapsedMilliseconds);
                return result0;
            }
            catch (Exception ex)
            {
                // Every exception type is caught, including one raised for cancellation, so that
                // also appears as a warning before the bare throw passes it on with its stack
                // trace.
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName, ex);
                throw;
            }
        }
    }
}
