using Prisarix.Common.Guard;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTreeItemValidator : Visualization.Implementation.TreeItems.IConcurrentTreeItemValidator
    {
        private readonly Visualization.Implementation.TreeItems.IConcurrentTreeItemValidator __item0;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentTreeItemValidator(Visualization.Implementation.TreeItems.IConcurrentTreeItemValidator __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public bool DoesColumnHaveErrors(Visualization.Implementation.TreeItems.TableViewColumnTreeItem columnItem, out string error)
        {
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ConcurrentTreeItemValidator.DoesColumnHaveErrors";
            var __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnTreeItem columnItem = {columnItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __retValue = __item0.DoesColumnHaveErrors(columnItem, out error);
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

        public bool DoesReflectionHaveErrors(Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem reflectionItem, out string error)
        {
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ConcurrentTreeItemValidator.DoesReflectionHaveErrors";
            var __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem reflectionItem = {reflectionItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __retValue = __item0.DoesReflectionHaveErrors(reflectionItem, out error);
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

        public bool DoesGroupReflectionHaveErrors(Visualization.Implementation.TreeItems.TableViewGroupReflectionTreeItem groupReflectionItem, out string error)
        {
            var __methodName = "Eldeza.TableView.Visualization.Implementation.TreeItemValidators.ConcurrentTreeItemValidator.DoesGroupReflectionHaveErrors";
            var __argumentsBuilder = new StringBuilder();
            __argumentsBuilder.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupReflectionTreeItem groupReflectionItem = {groupReflectionItem} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __retValue = __item0.DoesGroupReflectionHaveErrors(groupReflectionItem, out error);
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
