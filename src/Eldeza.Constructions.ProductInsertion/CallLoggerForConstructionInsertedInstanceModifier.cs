/*
 * Wraps an IInsertedProductInstanceModifier so that each Modify call is logged and timed while the
 * wrapped modifier does the work. The constructor rejects a null modifier or a null logger. Modify
 * logs its three arguments at debug level and calls the inner modifier. On success it logs only
 * the elapsed milliseconds, because Modify returns nothing. Exceptions are logged as warnings and
 * rethrown, so the wrapper does not change the outcome of the call.
 */
#pragma warning disable
namespace Eldeza.Constructions.ProductInsertion
{
    using Eldeza.Constructions;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.Products;
    using Microsoft.CodeAnalysis;
    using Prisarix.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;

    [DebuggerStepThrough()]
    [InterceptorProxyClass()]
    sealed internal class CallLoggerForConstructionInsertedInstanceModifier : IInsertedProductInstanceModifier
    {
        /// <summary>
        /// Inner modifier that receives every Modify call with the arguments as given.
        /// </summary>
        private readonly IInsertedProductInstanceModifier __item0;

        private readonly Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConstructionInsertedInstanceModifier(IInsertedProductInstanceModifier __value, Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<IInsertedProductInstanceModifier>(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<Prisarix.Common.Logging.ILogger>(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        public void Modify(IProduct destinationProduct, IProductInstance insertedInstance, InsertionDetails details)
        {
            string __methodName = "Eldeza.Constructions.ProductInsertion.ConstructionInsertedInstanceModifier.Modify";
            var __parametersSb = new StringBuilder();
            // The argument text is built before the Debug call on every invocation, whether or not
            // debug entries are written.
            __parametersSb.Append($"Eldeza.ModelsRepository.Products.IProduct destinationProduct = {destinationProduct} ");
            __parametersSb.Append($"Eldeza.ModelsRepository.Products.IProductInstance insertedInstance = {insertedInstance} ");
            __parametersSb.Append($"Eldeza.ModelsRepository.DataProvider.InsertionDetails details = {details} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __parametersSb.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                // Any change to the inserted instance or the destination product is made here by
                // the inner modifier; the wrapper only forwards the arguments.
                this.__item0.Modify(destinationProduct, insertedInstance, details);
                __stopWatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                // Logged at warning level and then rethrown by the bare throw, which keeps the
                // original stack trace.
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
