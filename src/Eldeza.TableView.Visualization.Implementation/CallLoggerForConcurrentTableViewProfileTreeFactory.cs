/*
 * Acts as a logging proxy around an IConcurrentTableViewProfileTreeFactory. Each of its three
 * factory methods writes a debug entry naming the method and its arguments, times the forwarded
 * call, and logs the returned value with its duration. A call that throws is logged as a warning
 * and rethrown unchanged. The wrapped factory and the logger are fixed at construction and shared
 * by every method, and the proxy keeps no other state, so its methods can be called in any order
 * and the tree items the factory builds are returned as they are.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TableView.Visualization.Substrings;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.TableView.Visualization.Implementation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTableViewProfileTreeFactory : IConcurrentTableViewProfileTreeFactory
    {
        /// <summary>
        /// The target of every forwarded call; it is assigned once and never changed.
        /// </summary>
        private readonly IConcurrentTableViewProfileTreeFactory __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Each argument is checked for null before the fields are set.
        /// </summary>
        internal CallLoggerForConcurrentTableViewProfileTreeFactory(IConcurrentTableViewProfileTreeFactory __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = __value;
        }

        public TableViewProfileRootTreeItem CreateProfileTree(ProductId profileId, TableViewProfile profile, ITableViewStructureCopier copier)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewProfileTreeFactory.CreateProfileTree";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId profileId = {profileId} ");
            arguments.Append($"Eldeza.TableView.TableViewProfile profile = {profile} ");
            // The copier is only rendered into the log text here and is passed on untouched, so
            // anything done with it happens inside the wrapped factory.
            arguments.Append($"Eldeza.TableView.Visualization.Implementation.ITableViewStructureCopier copier = {copier} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The forwarded call sits inside the try block, so only exceptions thrown by the
                // factory reach the warning path; exceptions raised while building the entry log
                // do not.
                TableViewProfileRootTreeItem result = __item0.CreateProfileTree(profileId, profile, copier);
                stopwatch.Stop();
                // The result is handed to the logger as a template value rather than as
                // preformatted text, so how the tree item appears depends on the logger's
                // rendering of it.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public TableViewFamilyFilterTreeItem CreateFamilyFilterSubTree(TableViewFilterTreeItem parent, IFamilyFacadeData facadeData)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewProfileTreeFactory.CreateFamilyFilterSubTree";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFilterTreeItem parent = {parent} ");
            arguments.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData = {facadeData} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                TableViewFamilyFilterTreeItem result = __item0.CreateFamilyFilterSubTree(parent, facadeData);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Only the two input arguments are logged. The out item is not part of the log, and the
        /// exit entry records only the bool outcome.
        /// </summary>
        public bool TryCreateFamilyFilterSubTree(TableViewFilterTreeItem parent, FilterByFamily filterByFamily, [MaybeNullWhen(false)] out TableViewFamilyFilterTreeItem familyFilterTreeItem)
        {
            string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewProfileTreeFactory.TryCreateFamilyFilterSubTree";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFilterTreeItem parent = {parent} ");
            arguments.Append($"Eldeza.TableView.FilterByFamily filterByFamily = {filterByFamily} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The wrapped factory writes familyFilterTreeItem, and whatever it assigns on true
                // or on false reaches the caller unchanged. The MaybeNullWhen(false) attribute
                // tells callers to treat the item as possibly null when false is returned.
                bool result = __item0.TryCreateFamilyFilterSubTree(parent, filterByFamily, out familyFilterTreeItem);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // If the factory throws, the exception propagates through the rethrow, so the
                // caller never reads a returned bool or the out value.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
