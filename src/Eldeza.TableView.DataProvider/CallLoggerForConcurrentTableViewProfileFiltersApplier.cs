/*
 * Wraps a profile filters applier and forwards Apply unchanged. It adds debug entries for the call
 * with its arguments and for the grouped result with elapsed milliseconds. If the call throws, it
 * logs a warning with the exception before rethrowing it. It holds just the inner applier and the
 * logger.
 */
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
    internal sealed class CallLoggerForConcurrentTableViewProfileFiltersApplier :
        global::Eldeza.TableView.DataProvider.IConcurrentTableViewProfileFiltersApplier
    {
        private readonly global::Eldeza.TableView.DataProvider.IConcurrentTableViewProfileFiltersApplier ___value;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Both dependencies are checked for null before being stored.
        /// </summary>
        internal CallLoggerForConcurrentTableViewProfileFiltersApplier(
            global::Eldeza.TableView.DataProvider.IConcurrentTableViewProfileFiltersApplier __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            this._logger = logger;
            this.___value = __value;
        }

        public InstancesInGroups Apply(
            InstancesCollection instances,
            TableViewProfile profile,
            CancellationToken cancellationToken)
        {
            string methodName = "Eldeza.TableView.DataProvider.ConcurrentTableViewProfileFiltersApplier.Apply";

            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.TableView.DataProvider.Data.InstancesCollection instances = {instances} ");
            arguments.Append($"Eldeza.TableView.TableViewProfile profile = {profile} ");
            // CancellationToken does not override ToString, so only its type name reaches the log.
            arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            // Measures just the inner Apply call, not argument formatting or logging.
            Stopwatch stopwatch = Stopwatch.StartNew(); 

            try
            {
                InstancesInGroups result0 = this.___value.Apply(instances, profile, cancellationToken);
                stopwatch.Stop();
                // The InstancesInGroups result is logged through its ToString.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, result0, stopwatch.ElapsedMilliseconds);
                return result0;
            }
            catch (Exception ex)
            {
                // Catches every exception type, cancellation included; this path has no timing
                // entry, and the bare throw below keeps the stack trace.
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName, ex);
                throw;
            }
        }
    }
}
