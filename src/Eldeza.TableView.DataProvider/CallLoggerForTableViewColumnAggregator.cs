/*
 * Decorates an ITableViewColumnAggregator so that every GetAggregationString call is logged. The
 * three arguments go to Debug before the call is delegated to the inner aggregator, and the
 * returned string and elapsed milliseconds go to Debug after it. Any exception is logged at
 * Warning and then rethrown unchanged.
 */
#nullable enable
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Data;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;

namespace Eldeza.TableView.DataProvider
{
    [System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForTableViewColumnAggregator : Eldeza.TableView.DataProvider.ITableViewColumnAggregator
    {
        private readonly Eldeza.TableView.DataProvider.ITableViewColumnAggregator __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForTableViewColumnAggregator(Eldeza.TableView.DataProvider.ITableViewColumnAggregator __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Null checks come before assignment, so the wrapper can never hold a null inner
            // aggregator or logger.
            Guard.ThrowIf.Argument.IsNull<global::Eldeza.TableView.DataProvider.ITableViewColumnAggregator>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        public string GetAggregationString(global::Eldeza.TableView.TableViewColumnReflection reflection, global::Eldeza.TableView.DataProvider.Data.InstancesCollection instances, global::Eldeza.ModelsRepository.PropertyValueInfo.IPropertyValueInfoProvider valueInfoProvider)
        {
            const string methodName = "Eldeza.TableView.DataProvider.TableViewColumnAggregator.GetAggregationString";
        
            // The arguments are joined into one space-separated text, each as its type name,
            // parameter name and ToString value, and passed as the single Arguments property.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append($"Eldeza.TableView.TableViewColumnReflection reflection = {reflection} ");
            sb.Append($"Eldeza.TableView.DataProvider.Data.InstancesCollection instances = {instances} ");
            sb.Append($"Eldeza.ModelsRepository.PropertyValueInfo.IPropertyValueInfoProvider valueInfoProvider = {valueInfoProvider} ");
        
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item0.GetAggregationString(reflection, instances, valueInfoProvider);
                stopwatch.Stop();
                // The returned string is logged as it is; timing covers only the inner call,
                // because the stopwatch starts after the argument text is built and logged.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception e)
            {
                // The exception keeps its original stack trace through the bare throw; no elapsed
                // time is recorded on this path.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
    }
}
