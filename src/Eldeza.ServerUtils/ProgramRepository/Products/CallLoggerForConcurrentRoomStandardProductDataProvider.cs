/*
 * Forwards each member of a room standard product data provider to one wrapped object that
 * implements two provider interfaces, and logs the call. A Debug entry records the method name and
 * argument text. A second Debug entry records the result and elapsed milliseconds. A Warning
 * records any exception before it is rethrown. Callers receive the wrapped object's results and
 * exceptions unchanged. State is limited to three readonly fields assigned in the constructor.
 */
namespace Eldeza.ServerUtils.ProgramRepository.Products
{
    using System;
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.BasicData;
    using Eldeza.ModelsRepository.Products;
    using Prisarix.Collections.WriteProtected.Constant.List;
    using Prisarix.Common.Logging;

    /// <summary>
    /// Represents call logging interceptor type for IConcurrentRoomStandardProductDataProvider
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentRoomStandardProductDataProvider : IConcurrentSpecificStandardProductDataProvider, IConcurrentProgramProductProvider
    {
        /// <summary>
        /// Refers to the same object as _specificProductDataProvider, cast for GetProducts.
        /// </summary>
        private readonly IConcurrentProgramProductProvider _programProductProvider;
        /// <summary>
        /// Cast for AddIfContainsFamily and FamilyFacadeType.
        /// </summary>
        private readonly IConcurrentSpecificStandardProductDataProvider _specificProductDataProvider;
        private readonly ILogger _logger;

        /// <summary>
        /// Because both fields come from casting the same __value, it has to implement both
        /// interfaces, otherwise InvalidCastException is thrown. The guards check for null before
        /// that.
        /// </summary>
        internal CallLoggerForConcurrentRoomStandardProductDataProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            _programProductProvider = (IConcurrentProgramProductProvider)__value;
            _specificProductDataProvider = (IConcurrentSpecificStandardProductDataProvider)__value;
        }

        /// <summary>
        /// With no parameters, the arguments text stays empty. The list is returned without change.
        /// </summary>
        public ConstantList<IProgramProductData> GetProducts()
        {
            const string methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentRoomStandardProductDataProvider.GetProducts";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Starts after the entry log and stops before the return log, so ElapsedTime excludes
            // logging cost.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var products = _programProductProvider.GetProducts();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, products, stopwatch.ElapsedMilliseconds);
                return products;
            }
            catch (Exception exception)
            {
                // Elapsed time is not logged here. The bare throw keeps the exception's original
                // stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public bool AddIfContainsFamily(IReadOnlyProduct product)
        {
            const string methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentRoomStandardProductDataProvider.AddIfContainsFamily";
            var arguments = new StringBuilder();
            // Uses product's ToString. If product is null, only the trailing space follows the
            // equals sign.
            arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The boolean result is decided by the wrapped provider. It is only logged here.
                var added = _specificProductDataProvider.AddIfContainsFamily(product);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, added, stopwatch.ElapsedMilliseconds);
                return added;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public Type FamilyFacadeType
        {
            get
            {
                // Logged under the CLR getter name, so property reads look like method calls in
                // the log.
                const string methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentRoomStandardProductDataProvider.get_FamilyFacadeType";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var familyFacadeType = _specificProductDataProvider.FamilyFacadeType;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, familyFacadeType, stopwatch.ElapsedMilliseconds);
                    return familyFacadeType;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
