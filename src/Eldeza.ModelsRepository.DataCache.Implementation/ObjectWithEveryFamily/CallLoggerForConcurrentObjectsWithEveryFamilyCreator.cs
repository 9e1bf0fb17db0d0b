/*
 * Wraps one object that both builds objects holding every family and listens for the creation of
 * the instance and product caches, and logs each call made through it. The constructor casts that
 * single object to the three interfaces and keeps one reference per interface. Each public method
 * builds a text of its arguments, writes a debug entry, times the forwarded call with a stopwatch,
 * and then logs either the returned value with the elapsed milliseconds or the exception as a
 * warning before rethrowing it. All four methods share the one logger.
 */
using Eldeza.DataCacheControllers;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ObjectWithEveryFamily
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these wrapper methods, so stepping into a
    /// call lands in the wrapped object's code instead.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentObjectsWithEveryFamilyCreator : IConcurrentDependentCacheCreatedListener<IInstanceWithEveryFamily>, IConcurrentDependentCacheCreatedListener<IProductWithEveryFamily>, IConcurrentObjectsWithEveryFamilyCreator
    {
        public IInstanceWithEveryFamily CreateInstanceWithEveryFamily(ProductInstanceId productInstanceId, ReadOnlyList<IPredefinedFamilyFacade> predefinedFamilyFacades, ReadOnlyList<ICustomFamilyFacade> customFamilyFacades)
        {
            // The logged name is this fixed string and is not read from the wrapped object, so it
            // stays the same whatever object the constructor received.
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ObjectWithEveryFamily.ConcurrentObjectsWithEveryFamilyCreator.CreateInstanceWithEveryFamily";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ");
            // Both lists are logged as fixed text, so their contents never reach the log; only the
            // product instance id is formatted through its own ToString.
            arguments.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade> predefinedFamilyFacades = RefLike type without ToString() method ");
            arguments.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade> customFamilyFacades = RefLike type without ToString() method ");
            // This entry is written before the forwarded call, so it appears even when that call
            // throws.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // The timer starts after the entry is logged, so the time spent on logging the
            // arguments is not counted in the reported milliseconds.
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The real work is delegated to the creator reference; this wrapper neither checks
                // nor changes the arguments or the result.
                IInstanceWithEveryFamily result = __item2.CreateInstanceWithEveryFamily(productInstanceId, predefinedFamilyFacades, customFamilyFacades);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // On failure the stopwatch is never stopped or read, so the warning carries no
                // elapsed time; the bare throw rethrows the same exception with its original stack
                // trace, so callers see the same failure they would get without the wrapper.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public IProductWithEveryFamily CreateProductWithEveryFamily(ProductId productId, ReadOnlyList<IPredefinedFamilyFacade> predefinedFamilyFacades, ReadOnlyList<ICustomFamilyFacade> customFamilyFacades)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ObjectWithEveryFamily.ConcurrentObjectsWithEveryFamilyCreator.CreateProductWithEveryFamily";
            StringBuilder arguments = new StringBuilder();
            // Same pattern as the instance method, with the product id formatted in place of the
            // product instance id.
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.ProductId productId = {productId} ");
            arguments.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyFacade> predefinedFamilyFacades = RefLike type without ToString() method ");
            arguments.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.PredefinedFamilies.ICustomFamilyFacade> customFamilyFacades = RefLike type without ToString() method ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                IProductWithEveryFamily result = __item2.CreateProductWithEveryFamily(productId, predefinedFamilyFacades, customFamilyFacades);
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

        public void OnCacheCreated(IConcurrentCacheAccess<IInstanceWithEveryFamily> cacheAccess)
        {
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ObjectWithEveryFamily.ConcurrentObjectsWithEveryFamilyCreator.OnCacheCreated";
            StringBuilder arguments = new StringBuilder();
            // A null cacheAccess is interpolated as empty text, so the debug entry is still
            // written and the null is passed on unchanged.
            arguments.Append($"Eldeza.DataCacheControllers.IConcurrentCacheAccess<Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IInstanceWithEveryFamily> cacheAccess = {cacheAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                __item0.OnCacheCreated(cacheAccess);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public void OnCacheCreated(IConcurrentCacheAccess<IProductWithEveryFamily> cacheAccess)
        {
            // Both OnCacheCreated overloads log the same method name, so only the type text in the
            // arguments tells an instance-cache call apart from a product-cache call.
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ObjectWithEveryFamily.ConcurrentObjectsWithEveryFamilyCreator.OnCacheCreated";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.DataCacheControllers.IConcurrentCacheAccess<Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.IProductWithEveryFamily> cacheAccess = {cacheAccess} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // Forwarded through the product listener reference, which points to the same
                // object as the other two fields.
                __item1.OnCacheCreated(cacheAccess);
                stopwatch.Stop();
                // A void call has no return value to log, so this entry reports only the elapsed
                // milliseconds.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        internal CallLoggerForConcurrentObjectsWithEveryFamilyCreator(object __value, ILogger logger)
        {
            // The null check comes before the casts because casting null to an interface succeeds
            // and would leave all three fields null.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Each cast throws InvalidCastException if the object lacks that interface, so the
            // object passed in must implement all three.
            __item0 = (IConcurrentDependentCacheCreatedListener<IInstanceWithEveryFamily>)__value;
            __item1 = (IConcurrentDependentCacheCreatedListener<IProductWithEveryFamily>)__value;
            __item2 = (IConcurrentObjectsWithEveryFamilyCreator)__value;
        }

        /// <summary>
        /// All three fields refer to the one object given to the constructor, each typed as one of
        /// the interfaces this class forwards.
        /// </summary>
        private readonly IConcurrentDependentCacheCreatedListener<IInstanceWithEveryFamily> __item0;
        private readonly IConcurrentDependentCacheCreatedListener<IProductWithEveryFamily> __item1;
        private readonly IConcurrentObjectsWithEveryFamilyCreator __item2;
        private readonly ILogger _logger;
    }
}
