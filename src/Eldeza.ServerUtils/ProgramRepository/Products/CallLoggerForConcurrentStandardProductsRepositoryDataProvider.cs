/*
 * Wraps one object that implements four standard-products interfaces and forwards the three
 * members shown, logging each call. Reads go to GetProducts and GetProductsByFamilies, and writes
 * go to TryAdd, each through the interface field that declares it. Every member logs a Debug entry
 * with its argument text, times the forwarded call, and logs the result with elapsed milliseconds.
 * On an exception it logs a Warning and rethrows. Log entries name
 * ConcurrentStandardProductsRepositoryDataProvider rather than this class.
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
    using Prisarix.Collections.WriteProtected.Constant.Dictionary;
    using Prisarix.Collections.WriteProtected.Constant.List;
    using Prisarix.Common.Logging;

    /// <summary>
    /// Represents call logging interceptor type for IConcurrentStandardProductsRepositoryDataProvider
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentStandardProductsRepositoryDataProvider : IConcurrentStandardProductsRepositoryDataProvider, IConcurrentProgramProductProvider, IConcurrentReadWriteStandardProductDataProvider, IConcurrentReadWriteProgramProductProvider
    {
        /// <summary>
        /// All four interface fields hold the same instance, each typed for the members it
        /// forwards.
        /// </summary>
        private readonly IConcurrentProgramProductProvider _programProductProvider;
        private readonly IConcurrentReadWriteProgramProductProvider _readWriteProgramProductProvider;
        private readonly IConcurrentReadWriteStandardProductDataProvider _readWriteStandardProductDataProvider;
        private readonly IConcurrentStandardProductsRepositoryDataProvider _repositoryDataProvider;
        private readonly ILogger _logger;

        /// <summary>
        /// Every cast applies to the same __value, so that object must implement all four
        /// interfaces. Each failed cast throws InvalidCastException. The null guards run before any
        /// cast.
        /// </summary>
        internal CallLoggerForConcurrentStandardProductsRepositoryDataProvider(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            _programProductProvider = (IConcurrentProgramProductProvider)__value;
            _readWriteProgramProductProvider = (IConcurrentReadWriteProgramProductProvider)__value;
            _readWriteStandardProductDataProvider = (IConcurrentReadWriteStandardProductDataProvider)__value;
            _repositoryDataProvider = (IConcurrentStandardProductsRepositoryDataProvider)__value;
        }

        /// <summary>
        /// Parameterless, so the entry log shows empty arguments. The list returns exactly as the
        /// wrapped provider gives it.
        /// </summary>
        public ConstantList<IProgramProductData> GetProducts()
        {
            const string methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardProductsRepositoryDataProvider.GetProducts";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Starting after the entry log and stopping before the return log means only the
            // forwarded call is timed.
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
                // No elapsed time on failure. The bare throw keeps the original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Sends the write through the read-write program product interface. Whether the product
        /// was added is decided there and passed back unchanged.
        /// </summary>
        public bool TryAdd(IReadOnlyProduct product)
        {
            const string methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardProductsRepositoryDataProvider.TryAdd";
            var arguments = new StringBuilder();
            // Relies on product's ToString. A null product leaves only the trailing space after
            // the equals sign.
            arguments.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var added = _readWriteProgramProductProvider.TryAdd(product);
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

        /// <summary>
        /// Forwards to the repository interface, whose dictionary maps a Type to a list of product
        /// data. The dictionary comes back as received.
        /// </summary>
        public ConstantDictionary<Type, ConstantList<IProgramProductData>> GetProductsByFamilies()
        {
            const string methodName = "Eldeza.ServerUtils.ProgramRepository.Products.ConcurrentStandardProductsRepositoryDataProvider.GetProductsByFamilies";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var productsByFamilies = _repositoryDataProvider.GetProductsByFamilies();
                stopwatch.Stop();
                // The whole dictionary goes to the logger as ReturnValue. How it is rendered
                // depends on the logger.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, productsByFamilies, stopwatch.ElapsedMilliseconds);
                return productsByFamilies;
            }
            catch (Exception exception)
            {
                // Same failure handling as the other members: log at Warning, then rethrow the
                // original exception.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
