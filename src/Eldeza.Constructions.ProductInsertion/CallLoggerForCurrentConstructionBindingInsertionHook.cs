/*
 * Wraps an IProductInsertionHook so that each OnProductAdding notification is logged and timed
 * before and after it reaches the wrapped hook. The constructor rejects a null hook or a null
 * logger. OnProductAdding logs the destination product, the instance and the view at debug level,
 * then calls the inner hook. On success it logs the elapsed milliseconds. On failure it logs a
 * warning and rethrows, so the hook's exceptions still reach the caller.
 */
#pragma warning disable
namespace Eldeza.Constructions.ProductInsertion
{
    using Eldeza.Constructions;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.Products;
    using Eldeza.ModelsRepository.Views;
    using Microsoft.CodeAnalysis;
    using Prisarix.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;

    [DebuggerStepThrough()]
    [InterceptorProxyClass()]
    sealed internal class CallLoggerForCurrentConstructionBindingInsertionHook : IProductInsertionHook
    {
        /// <summary>
        /// Inner hook that receives every notification with the same three arguments.
        /// </summary>
        private readonly IProductInsertionHook __item0;

        private readonly Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForCurrentConstructionBindingInsertionHook(IProductInsertionHook __value, Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<IProductInsertionHook>(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<Prisarix.Common.Logging.ILogger>(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public void OnProductAdding(IProduct destinationProduct, IProductInstance productInstance, IProductView productView)
        {
            string __methodName = "Eldeza.Constructions.ProductInsertion.CurrentConstructionBindingInsertionHook.OnProductAdding";
            var __parametersSb = new StringBuilder();
            // Arguments are joined into one string, each ending with a space, and logged as a
            // single value.
            __parametersSb.Append($"Eldeza.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
            __parametersSb.Append($"Eldeza.ModelsRepository.Products.IProductInstance productInstance = {productInstance} ");
            __parametersSb.Append($"Eldeza.ModelsRepository.Views.IProductView productView = {productView} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __parametersSb.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                // Any side effect of the notification happens in the inner hook; the wrapper adds
                // only logging.
                this.__item0.OnProductAdding(destinationProduct, productInstance, productView);
                // The timer starts after the argument text is built and stops after the inner hook
                // returns, so the logged time covers the hook alone.
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                // The bare throw rethrows the same exception object, so the caller's handling is
                // unaffected by the wrapper.
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
