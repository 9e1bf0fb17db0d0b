/*
 * Logs calls to a provider that tries to produce a new post-summation mask. TryProvide forwards
 * its three inputs to the wrapped provider. It logs them at Debug level beforehand and logs the
 * boolean outcome with the elapsed milliseconds afterwards. Failures are logged at Warning level
 * and rethrown.
 */
namespace Eldeza.TableView.Visualization.Implementation
{
    using global::Eldeza.TableView;
    using global::Eldeza.TableView.Visualization.TreeItems;
    using global::Prisarix.Common.Logging;
    using System.Windows;
    
    [global::System.Diagnostics.DebuggerStepThrough, global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForTableViewPostSummationParametersProvider : ITableViewPostSummationParametersProvider
    {
        /// <summary>
        /// The wrapped provider, assigned once after a null guard.
        /// </summary>
        private readonly ITableViewPostSummationParametersProvider __item0;
        private readonly ILogger _logger;
        internal CallLoggerForTableViewPostSummationParametersProvider(ITableViewPostSummationParametersProvider __value, ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }
        /// <summary>
        /// MaybeNullWhen(false) tells nullable analysis that newMask may be null when the method
        /// returns false, so callers should read it only after a true result.
        /// </summary>
        public bool TryProvide(Window? ownerWindow, ITableViewTreeItem selectedTreeItem, TableViewPostSummationMask initialMask, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out TableViewPostSummationMask newMask)
        {
            const string __methodName = "Eldeza.TableView.Visualization.Implementation.TableViewPostSummationParametersProvider.TryProvide";
            var __argumentsBuilder = new global::System.Text.StringBuilder();
            __argumentsBuilder.Append($"System.Windows.Window? ownerWindow = {ownerWindow} ");
            __argumentsBuilder.Append($"Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem selectedTreeItem = {selectedTreeItem} ");
            __argumentsBuilder.Append($"Eldeza.TableView.TableViewPostSummationMask initialMask = {initialMask} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The out argument is passed straight through, so the inner provider assigns
                // newMask directly. Only the boolean is logged, not the new mask.
                var __result = __item0.TryProvide(ownerWindow, selectedTreeItem, initialMask, out newMask);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch(global::System.Exception __exception)
            {
                // If the inner call throws, the exception propagates, so the caller never reads
                // newMask.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
