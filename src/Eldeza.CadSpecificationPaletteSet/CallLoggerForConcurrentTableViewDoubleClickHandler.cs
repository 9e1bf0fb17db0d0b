/*
 * Logs calls to a wrapped subscriber for table-view click events whose sender is table view data.
 * Each OnRaise writes the pack to the debug log, forwards it, and then logs the returned Task and
 * the elapsed milliseconds. If the forwarding call throws, a warning is logged and the exception
 * is rethrown.
 */
#pragma warning disable
using Prisarix.Common.Logging;
using System.Text;
using System.Diagnostics;
using System;
using System.Threading.Tasks;

namespace Eldeza.CadSpecificationPaletteSet {

    using Eldeza.EventBroker;
    using Eldeza.ModelsRepository;
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.EventBroker.Strategies;
    using TData = Eldeza.ModelsRepository.DataCache.ProductViews.ITableViewData;
    using TData2 = Eldeza.ModelsRepository.DataCache.ProductViews.ITableViewData;

    /// <summary>
    /// The class is public but its constructor is internal, so code outside this assembly can refer
    /// to the type but only code inside it can create one.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    public sealed class CallLoggerForConcurrentTableViewDoubleClickHandler : Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.ProductViews.ITableViewData, Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ViewItemClickEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber
    {
        internal CallLoggerForConcurrentTableViewDoubleClickHandler(object __value, Prisarix.Common.Logging.ILogger logger)
        {
            // Null is checked first, since a null value would pass both casts and would surface
            // only as a NullReferenceException inside OnRaise.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.ProductViews.ITableViewData, Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ViewItemClickEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        }

        private readonly Prisarix.Common.Logging.ILogger _logger;
        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.ProductViews.ITableViewData, Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ViewItemClickEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

        public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ViewItemClickEventArgs> pack)
        {
            var methodName = @"Eldeza.CadSpecificationPaletteSet.ConcurrentTableViewDoubleClickHandler.OnRaise";
            var argumentsBuilder = new StringBuilder();
            // The pack's ToString supplies the logged argument text; a null pack yields an empty
            // string.
            argumentsBuilder.Append(@"Eldeza.EventBroker.EventPack<Eldeza.ProjectExplorer.ViewModels.MouseClickHandling.ViewItemClickEventArgs> pack = " + pack + " ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The elapsed time covers the call only up to the return of its Task. Asynchronous
                // work after that is not timed, and a fault inside the returned Task skips the
                // catch and is left to whoever awaits it.
                var result = __item1.OnRaise(pack);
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
    }
}
