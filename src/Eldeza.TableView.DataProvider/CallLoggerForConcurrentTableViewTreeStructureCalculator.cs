/*
 * Wraps another IConcurrentTableViewTreeStructureCalculator and passes each Calculate call to it
 * unchanged. It logs the arguments at Debug level before the call, and the result with elapsed
 * milliseconds after it. Exceptions from the inner calculator are logged at Warning level and
 * rethrown, so callers see the same outcome as without the wrapper.
 */
#nullable enable
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Eldeza.Interceptors;

namespace Eldeza.TableView.DataProvider
{
    [System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentTableViewTreeStructureCalculator : Eldeza.TableView.DataProvider.IConcurrentTableViewTreeStructureCalculator
    {
        private readonly Eldeza.TableView.DataProvider.IConcurrentTableViewTreeStructureCalculator __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForConcurrentTableViewTreeStructureCalculator(Eldeza.TableView.DataProvider.IConcurrentTableViewTreeStructureCalculator __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both guards run before any field is set, so a null inner calculator or logger stops
            // construction instead of failing later on the first Calculate call.
            Guard.ThrowIf.Argument.IsNull<global::Eldeza.TableView.DataProvider.IConcurrentTableViewTreeStructureCalculator>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        public Eldeza.TableView.DataProvider.Tree.TableViewTreeStructure Calculate(global::Eldeza.ModelsRepository.DataProvider.ProductId profileProductId, global::Eldeza.TableView.TableViewProfile profile, global::Eldeza.TableView.DataProvider.Data.InstancesCollection instances, global::Eldeza.ModelsRepository.PropertyValueInfo.IPropertyValueInfoProvider valueInfoProvider, global::System.Threading.CancellationToken cancellationToken)
        {
            // The logged method name leaves out this wrapper's own class name, so entries carry
            // the same name whichever instance sits in __item0.
            const string methodName = "Eldeza.TableView.DataProvider.ConcurrentTableViewTreeStructureCalculator.Calculate";
        
            // Each argument is rendered through string interpolation, so the log shows whatever
            // its ToString returns, and an empty text for a null argument.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append($"Eldeza.ModelsRepository.DataProvider.ProductId profileProductId = {profileProductId} ");
            sb.Append($"Eldeza.TableView.TableViewProfile profile = {profile} ");
            sb.Append($"Eldeza.TableView.DataProvider.Data.InstancesCollection instances = {instances} ");
            sb.Append($"Eldeza.ModelsRepository.PropertyValueInfo.IPropertyValueInfoProvider valueInfoProvider = {valueInfoProvider} ");
            sb.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
        
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item0.Calculate(profileProductId, profile, instances, valueInfoProvider, cancellationToken);
                // The stopwatch is stopped only on the success path; when the inner call throws,
                // the Warning entry carries no elapsed time.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                // A bare throw rethrows the same exception object with its original stack trace,
                // after it has been logged once here.
                throw;
            }
        }
    }
}
