/*
 * Wraps an IProductInsertionValidator so that each CanAddProduct call is logged around delegation
 * to the wrapped validator. The constructor rejects a null validator or a null logger.
 * CanAddProduct logs both products at debug level and times the inner call. It then logs the
 * boolean result with the elapsed milliseconds and returns that result unchanged. Exceptions are
 * logged as warnings and rethrown.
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
    sealed internal class CallLoggerForConstructionInsertionValidator : IProductInsertionValidator
    {
        /// <summary>
        /// Inner validator whose answer and error text are returned as they are.
        /// </summary>
        private readonly IProductInsertionValidator __item0;

        private readonly Prisarix.Common.Logging.ILogger _logger;

        internal CallLoggerForConstructionInsertionValidator(IProductInsertionValidator __value, Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<IProductInsertionValidator>(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull<Prisarix.Common.Logging.ILogger>(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        /// <summary>
        /// MaybeNullWhen(true) marks errorDescription as possibly null when the result is true, so
        /// callers should rely on it only after a false result.
        /// </summary>
        public bool CanAddProduct(IReadOnlyProduct destinationProduct, IReadOnlyProduct newProduct, [MaybeNullWhen(true)] out string errorDescription)
        {
            string __methodName = "Eldeza.Constructions.ProductInsertion.ConstructionInsertionValidator.CanAddProduct";
            var __parametersSb = new StringBuilder();
            // Each product is rendered through string interpolation of its ToString result, and
            // each entry is followed by a space.
            __parametersSb.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct destinationProduct = {destinationProduct} ");
            __parametersSb.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct newProduct = {newProduct} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __parametersSb.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                // The out argument is forwarded directly, so the refusal text comes only from the
                // inner validator.
                var __returnValue = this.__item0.CanAddProduct(destinationProduct, newProduct, out errorDescription);
                __stopWatch.Stop();
                // Only the boolean result and the time are logged; errorDescription does not
                // appear in the log.
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
