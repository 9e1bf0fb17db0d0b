/*
 * Wraps a document rows calculator and forwards Calculate with all five arguments unchanged. It
 * logs the call with its arguments at debug level, then the result and elapsed milliseconds. If
 * the call fails, it logs a warning with the exception and rethrows it unchanged. Only the inner
 * calculator and the logger are held, both fixed at construction.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Data;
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
    internal sealed class CallLoggerForConcurrentTableViewDocumentRowsCalculator :
        global::Eldeza.TableView.DataProvider.IConcurrentTableViewDocumentRowsCalculator
    {
        private readonly global::Eldeza.TableView.DataProvider.IConcurrentTableViewDocumentRowsCalculator ___value;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both arguments are null-checked before being stored, so each call can use them without
        /// checks.
        /// </summary>
        internal CallLoggerForConcurrentTableViewDocumentRowsCalculator(
            global::Eldeza.TableView.DataProvider.IConcurrentTableViewDocumentRowsCalculator __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            this._logger = logger;
            this.___value = __value;
        }

        public global::Eldeza.TableView.TableViewDocumentRows Calculate(
            ProductId profileProductId,
            TableViewProfile profile,
            InstancesCollection instances,
            IPropertyValueInfoProvider valueInfoProvider,
            CancellationToken cancellationToken)
        {
            string methodName = "Eldeza.TableView.DataProvider.ConcurrentTableViewDocumentRowsCalculator.Calculate";

            StringBuilder arguments = new StringBuilder();
            // Each argument appears under its declared type and name, rendered with its ToString;
            // a null renders as empty text.
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId profileProductId = {profileProductId} ");
            arguments.Append($"Eldeza.TableView.TableViewProfile profile = {profile} ");
            arguments.Append($"Eldeza.TableView.DataProvider.Data.InstancesCollection instances = {instances} ");
            arguments.Append($"Eldeza.ModelsRepository.PropertyValueInfo.IPropertyValueInfoProvider valueInfoProvider = {valueInfoProvider} ");
            // CancellationToken has no ToString override, so its log text is the type name, not
            // its state.
            arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            // The stopwatch starts after the entry log, so argument formatting is not part of the
            // measured time.
            Stopwatch stopwatch = Stopwatch.StartNew(); 

            try
            {
                // Any reaction to cancellation is left to the inner calculator; this layer passes
                // the token through untouched.
                global::Eldeza.TableView.TableViewDocumentRows result0 = this.___value.Calculate(profileProductId, profile, instances, valueInfoProvider, cancellationToken);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, result0, stopwatch.ElapsedMilliseconds);
                return result0;
            }
            catch (Exception ex)
            {
                // Any exception type lands here and gets no timing entry; the bare throw keeps its
                // original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName, ex);
                throw;
            }
        }
    }
}
