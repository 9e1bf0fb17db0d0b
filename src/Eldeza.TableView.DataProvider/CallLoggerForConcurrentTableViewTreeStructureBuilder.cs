/*
 * Wraps a tree structure builder and forwards Build with its five arguments unchanged. At debug
 * level it logs the call and its arguments, then the built tree and elapsed milliseconds. When the
 * inner call throws, the exception is logged as a warning and rethrown. Apart from the inner
 * builder and the logger, set once in the constructor, it keeps no state.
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
    internal sealed class CallLoggerForConcurrentTableViewTreeStructureBuilder :
        global::Eldeza.TableView.DataProvider.IConcurrentTableViewTreeStructureBuilder
    {
        private readonly global::Eldeza.TableView.DataProvider.IConcurrentTableViewTreeStructureBuilder ___value;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Throws on a null inner builder or logger, so no wrapper exists without both.
        /// </summary>
        internal CallLoggerForConcurrentTableViewTreeStructureBuilder(
            global::Eldeza.TableView.DataProvider.IConcurrentTableViewTreeStructureBuilder __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            this._logger = logger;
            this.___value = __value;
        }

        public global::Eldeza.TableView.DataProvider.Tree.TableViewTreeStructure Build(
            InstanceId profileProductId,
            TableViewProfile tableViewProfile,
            InstancesInGroups instancesInGroups,
            IPropertyValueInfoProvider valueInfoProvider,
            CancellationToken cancellationToken)
        {
            string methodName = "Eldeza.TableView.DataProvider.ConcurrentTableViewTreeStructureBuilder.Build";

            StringBuilder arguments = new StringBuilder();
            // The profileProductId parameter is an InstanceId, and the log text labels it with
            // that type.
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId profileProductId = {profileProductId} ");
            arguments.Append($"Eldeza.TableView.TableViewProfile tableViewProfile = {tableViewProfile} ");
            arguments.Append($"Eldeza.TableView.DataProvider.Data.InstancesInGroups instancesInGroups = {instancesInGroups} ");
            arguments.Append($"Eldeza.ModelsRepository.PropertyValueInfo.IPropertyValueInfoProvider valueInfoProvider = {valueInfoProvider} ");
            // CancellationToken does not override ToString, so the log shows its type name rather
            // than whether cancellation was requested.
            arguments.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            // Timing begins after the entry log and ends before the exit log.
            Stopwatch stopwatch = Stopwatch.StartNew(); 

            try
            {
                // The token is only passed on; any reaction to cancellation belongs to the inner
                // builder.
                global::Eldeza.TableView.DataProvider.Tree.TableViewTreeStructure result0 = this.___value.Build(profileProductId, tableViewProfile, instancesInGroups, valueInfoProvider, cancellationToken);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, result0, stopwatch.ElapsedMilliseconds);
                return result0;
            }
            catch (Exception ex)
            {
                // Every exception type is caught and logged without elapsed time; the bare throw
                // keeps the original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName, ex);
                throw;
            }
        }
    }
}
