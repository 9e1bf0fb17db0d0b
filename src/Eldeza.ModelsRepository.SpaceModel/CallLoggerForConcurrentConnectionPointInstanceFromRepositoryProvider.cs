/*
 * Wraps another IConcurrentConnectionPointInstanceFromRepositoryProvider and forwards each of the
 * four interface calls to it unchanged, logging around every call. Each method first writes a
 * debug entry with a fixed method name and its arguments rendered as text. It then times the
 * forwarded call with a Stopwatch and logs the result and elapsed milliseconds. If the call
 * throws, it logs a warning with the exception and rethrows it. The wrapper holds no state beyond
 * the wrapped provider and the logger, so calls may come in any order and the results pass through
 * untouched.
 */
#nullable enable

using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.SpaceModel
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding methods instead of
    /// stopping inside them.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentConnectionPointInstanceFromRepositoryProvider : IConcurrentConnectionPointInstanceFromRepositoryProvider
    {
        /// <summary>
        /// The provider that does the actual work; each public method passes its arguments to the
        /// same-named method here and returns that result as is.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.SpaceModel.IConcurrentConnectionPointInstanceFromRepositoryProvider __item0;
        private readonly ILogger _logger;

        /// <summary>
        /// Both dependencies are required: a null for either throws before any field is assigned.
        /// </summary>
        internal CallLoggerForConcurrentConnectionPointInstanceFromRepositoryProvider(
            IConcurrentConnectionPointInstanceFromRepositoryProvider __value, 
            ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProductInstance(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance)
        {
            // The logged name is the concrete provider's full name, not this wrapper's, so the
            // entries carry the provider's method name.
            string methodName = "Eldeza.ModelsRepository.SpaceModel.ConcurrentConnectionPointInstanceFromRepositoryProvider.GetConnectionPointsOfProductInstance";
            var argumentsStringBuilder = new System.Text.StringBuilder();
            // Each argument goes through its ToString; a null argument renders as nothing after
            // the equals sign, and the trailing space separates it from the next entry.
            argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

            // The timer and the catch below cover only the forwarded call. With the shown
            // provider, composition instances are read later, when the caller enumerates the
            // sequence, so that work is neither timed nor caught here.
            var timer = Stopwatch.StartNew();
            try
            {
                var result = __item0.GetConnectionPointsOfProductInstance(readAccess, productInstance);
                timer.Stop();
                // The sequence object is handed to the logger as is; nothing here enumerates it.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, timer.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // Any exception from the wrapped call is logged at warning level and rethrown with
                // a bare throw, so the caller gets the original exception and stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public IEnumerable<ConnectionPointInstance> GetConnectionPointsOfProduct(IRepositoryReadAccess readAccess, IReadOnlyProduct product)
        {
            string methodName = "Eldeza.ModelsRepository.SpaceModel.ConcurrentConnectionPointInstanceFromRepositoryProvider.GetConnectionPointsOfProduct";
            var argumentsStringBuilder = new System.Text.StringBuilder();
            argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

            // For this method the shown provider returns an iterator, so the time measured covers
            // creating the sequence, not reading any connection point.
            var timer = Stopwatch.StartNew();
            try
            {
                var result = __item0.GetConnectionPointsOfProduct(readAccess, product);
                timer.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, timer.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public bool TryGetConnectionPointOfProductInstanceByPredicate(IRepositoryReadAccess readAccess, IReadOnlyProductInstance productInstance, Func<ConnectionPointParameters, FamilyId, bool> predicate, out ConnectionPointInstance? connectionPoint)
        {
            string methodName = "Eldeza.ModelsRepository.SpaceModel.ConcurrentConnectionPointInstanceFromRepositoryProvider.TryGetConnectionPointOfProductInstanceByPredicate";
            var argumentsStringBuilder = new System.Text.StringBuilder();
            argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProductInstance productInstance = {productInstance} ");
            // A delegate's ToString gives its type name, so the log shows the predicate's type
            // rather than what it tests.
            argumentsStringBuilder.Append($"System.Func<Eldeza.ModelsRepository.BasicData.ConnectionPointParameters, Eldeza.ModelsRepository.DataProvider.FamilyId, bool> predicate = {predicate} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

            var timer = Stopwatch.StartNew();
            try
            {
                // The out parameter is passed straight through to the wrapped call, which assigns
                // it; only the bool result is logged, not the connection point found.
                var result = __item0.TryGetConnectionPointOfProductInstanceByPredicate(readAccess, productInstance, predicate, out connectionPoint);
                timer.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, timer.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public bool TryGetConnectionPointOfProductByPredicate(IRepositoryReadAccess readAccess, IReadOnlyProduct product, Func<ConnectionPointParameters, FamilyId, bool> predicate, out ConnectionPointInstance? connectionPoint)
        {
            string methodName = "Eldeza.ModelsRepository.SpaceModel.ConcurrentConnectionPointInstanceFromRepositoryProvider.TryGetConnectionPointOfProductByPredicate";
            var argumentsStringBuilder = new System.Text.StringBuilder();
            argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readAccess = {readAccess} ");
            argumentsStringBuilder.Append($"Eldeza.ModelsRepository.Products.IReadOnlyProduct product = {product} ");
            argumentsStringBuilder.Append($"System.Func<Eldeza.ModelsRepository.BasicData.ConnectionPointParameters, Eldeza.ModelsRepository.DataProvider.FamilyId, bool> predicate = {predicate} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());

            // Unlike the sequence-returning methods, the Try methods in the shown provider search
            // up to the first match before returning, so this timing includes reading instances
            // and building their transformations.
            var timer = Stopwatch.StartNew();
            try
            {
                var result = __item0.TryGetConnectionPointOfProductByPredicate(readAccess, product, predicate, out connectionPoint);
                timer.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, timer.ElapsedMilliseconds);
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
