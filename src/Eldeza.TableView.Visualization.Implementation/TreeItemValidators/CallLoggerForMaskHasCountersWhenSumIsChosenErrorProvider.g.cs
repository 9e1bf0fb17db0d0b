#nullable enable
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;
using Eldeza.TableView.Visualization.Implementation.TreeItems;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForMaskHasCountersWhenSumIsChosenErrorProvider :
        global::Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ITableViewColumnReflectionErrorProvider, 
        global::Eldeza.TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<global::Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem>
    {
        private readonly global::Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ITableViewColumnReflectionErrorProvider __item0;
        private readonly global::Eldeza.TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<global::Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem> __item1;
        private readonly ILogger _logger;
        internal CallLoggerForMaskHasCountersWhenSumIsChosenErrorProvider(object __value,
            ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
            this._logger = logger;
            this.__item0 = ((global::Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ITableViewColumnReflectionErrorProvider)(__value));
            this.__item1 = ((global::Eldeza.TemplateConfigurationTreeView.ErrorProviders.ITemplateConfigurationTreeItemErrorProvider<global::Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem>)(__value));
        }

        public bool DoesTreeItemHaveError(TableViewColumnReflectionTreeItem treeItem, out string error)
        {
            const string methodName = "Eldeza.TableView.Visualization.Implementation.TreeItemValidators.MaskHasCountersWhenSumIsChosenErrorProvider.DoesTreeItemHaveError";
            StringBuilder arguments = new();
            arguments.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem treeItem = {treeItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                bool result = __item1.DoesTreeItemHaveError(treeItem, out error);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
    }
}
