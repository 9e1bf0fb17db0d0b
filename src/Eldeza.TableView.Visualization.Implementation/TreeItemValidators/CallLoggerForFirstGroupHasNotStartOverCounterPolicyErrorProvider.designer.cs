using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForFirstGroupHasNotStartOverCounterPolicyErrorProvider : Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ITableViewGroupReflectionErrorProvider
    {
        private readonly Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ITableViewGroupReflectionErrorProvider __item0;
        private readonly Eldeza.TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupReflectionTreeItem> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForFirstGroupHasNotStartOverCounterPolicyErrorProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ITableViewGroupReflectionErrorProvider)__value;
            __item1 = (Eldeza.TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupReflectionTreeItem>)__value;
        }

        public bool DoesTreeItemHaveError(Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupReflectionTreeItem treeItem, out string error)
        {
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TreeItemValidators.FirstGroupHasNotStartOverCounterPolicyErrorProvider.DoesTreeItemHaveError";
            var __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupReflectionTreeItem treeItem = {treeItem} ");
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
