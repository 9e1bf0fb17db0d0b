/*
 * Logging decorator for ITableViewStructureContentValidator whose two methods both forward to the
 * inner validator. Each logs its arguments at Debug level first, then the boolean result with
 * elapsed milliseconds. Each method uses its own method name and a fresh stopwatch, and the two
 * share nothing but the inner validator and logger, so they may be called in any order. Failures
 * are logged at Warning and rethrown.
 */
#nullable enable
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Tree;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;

namespace Eldeza.TableView.DataProvider
{
    [System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForTableViewStructureContentValidator : Eldeza.TableView.DataProvider.ITableViewStructureContentValidator
    {
        private readonly Eldeza.TableView.DataProvider.ITableViewStructureContentValidator __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        internal CallLoggerForTableViewStructureContentValidator(Eldeza.TableView.DataProvider.ITableViewStructureContentValidator __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // The guards reject a null inner validator or logger before the fields are assigned.
            Guard.ThrowIf.Argument.IsNull<global::Eldeza.TableView.DataProvider.ITableViewStructureContentValidator>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<global::Prisarix.Common.Logging.ILogger>(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        public bool MarkLeafGroupsIfHaveDuplication(Eldeza.TableView.DataProvider.Tree.TableViewTreeStructure tableViewTreeStructure)
        {
            const string methodName = "Eldeza.TableView.DataProvider.TableViewStructureContentValidator.MarkLeafGroupsIfHaveDuplication";
        
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // TableViewTreeStructure declares no ToString override, so this argument appears as
            // its full type name and not its contents.
            sb.Append($"Eldeza.TableView.DataProvider.Tree.TableViewTreeStructure tableViewTreeStructure = {tableViewTreeStructure} ");
        
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item0.MarkLeafGroupsIfHaveDuplication(tableViewTreeStructure);
                stopwatch.Stop();
                // The boolean result is passed straight back after logging; the wrapper does not
                // inspect or change it.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
        public bool MarkLeafGroupsIfHaveUnnecessaryInstances(Eldeza.TableView.DataProvider.Tree.TableViewTreeStructure tableViewTreeStructure, Eldeza.TableView.DataProvider.Data.InstancesCollection controlGroup)
        {
            // A distinct name keeps the log entries of the two validator methods apart.
            const string methodName = "Eldeza.TableView.DataProvider.TableViewStructureContentValidator.MarkLeafGroupsIfHaveUnnecessaryInstances";
        
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append($"Eldeza.TableView.DataProvider.Tree.TableViewTreeStructure tableViewTreeStructure = {tableViewTreeStructure} ");
            // The control group is logged after the tree, matching the parameter order of the call
            // forwarded below.
            sb.Append($"Eldeza.TableView.DataProvider.Data.InstancesCollection controlGroup = {controlGroup} ");
        
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Arguments go to the inner validator in the order received; the wrapper does not
                // check them and leaves any null handling to it.
                var result = __item0.MarkLeafGroupsIfHaveUnnecessaryInstances(tableViewTreeStructure, controlGroup);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception e)
            {
                // As in the duplication check, the exception is logged once here and rethrown with
                // its stack trace intact.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }
    }
}
