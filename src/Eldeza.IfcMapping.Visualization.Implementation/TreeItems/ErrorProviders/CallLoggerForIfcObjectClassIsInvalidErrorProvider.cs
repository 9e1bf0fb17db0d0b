/*
 * Logs DoesTreeItemHaveError calls on a wrapped error provider. Before the check a debug entry
 * names the method and tree item, and afterwards a second debug entry gives the returned flag and
 * elapsed milliseconds. An exception is logged as a warning and then rethrown. The wrapped object
 * is cast to both provider interfaces, and the check runs through the generic interface reference,
 * so the caller receives the provider's own flag and error out value.
 */
#pragma warning disable
namespace Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders
{
    using System;
    using System.Text;
    // Prisarix.Common.Logging.LoggerExtensions
    using global::Prisarix.Common.Logging;

    [System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForIfcObjectClassIsInvalidErrorProvider : IIfcMappingProfileTreeItemErrorProvider, Eldeza.TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem>
    {
        private readonly IIfcMappingProfileTreeItemErrorProvider __item0;
        private readonly Eldeza.TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem> __item1;
        private readonly ILogger _logger;

        /// <summary>
        /// The object parameter lets one instance back both interface fields. An explicit cast
        /// throws InvalidCastException if the instance does not implement the target interface, and
        /// the null guard runs earlier.
        /// </summary>
        internal CallLoggerForIfcObjectClassIsInvalidErrorProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = (IIfcMappingProfileTreeItemErrorProvider) __value;
            __item1 = (Eldeza.TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem>) __value;
        }

        public Boolean DoesTreeItemHaveError(Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem, out String error)
        {
            String methodName = "Eldeza.IfcMapping.Visualization.Implementation.TreeItems.ErrorProviders.IfcObjectClassIsInvalidErrorProvider.DoesTreeItemHaveError";
            var logMessageBuilder = new StringBuilder();
            // The tree item appears through its ToString; for a null item the value after the
            // equals sign is empty.
            logMessageBuilder.Append($"Eldeza.IfcMapping.Visualization.TreeItems.IIfcMappingProfileTreeItem treeItem = {treeItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, logMessageBuilder.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item1.DoesTreeItemHaveError(treeItem, out error);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, __stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
    }
}
