using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForDefaultValueForAbsentPropertiesHasInvalidSpecialSymbolErrorProvider : Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ITableViewColumnReflectionErrorProvider
    {
        private readonly Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ITableViewColumnReflectionErrorProvider __item0;
        private readonly Eldeza.TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForDefaultValueForAbsentPropertiesHasInvalidSpecialSymbolErrorProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ITableViewColumnReflectionErrorProvider)__value;
            __item1 = (Eldeza.TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem>)__value;
        }

        public bool DoesTreeItemHaveError(Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem treeItem, out string error)
        {
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TreeItemValidators.DefaultValueForAbsentPropertiesHasInvalidSpecialSymbolErrorProvider.DoesTreeItemHaveError";
            var __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem treeItem = {treeItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __retValue = __item1.DoesTreeItemHaveError(treeItem, out error);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __retValue, __stopwatch.ElapsedMilliseconds);
                return __retValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
