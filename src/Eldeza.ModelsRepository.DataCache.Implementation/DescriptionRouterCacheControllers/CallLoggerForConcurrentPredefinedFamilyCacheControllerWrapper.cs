/*
 * Wraps one object that implements both the family cache access and the router subscriber
 * interfaces, and forwards each call to it while logging the call. Every member follows the same
 * pattern. It builds a method name and argument text, logs them at Debug level and starts a
 * stopwatch. It then forwards the call and logs the result and the elapsed milliseconds at Debug
 * level. If the wrapped call throws, the exception is logged as a Warning and rethrown by a bare
 * throw, so callers see the same failure and stack as without the wrapper.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Prisarix.Common.Logging;
using Eldeza.DataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    [SuppressMessage("ReSharper", "FieldCanBeMadeReadOnly.Local")]
    internal sealed class CallLoggerForConcurrentPredefinedFamilyCacheControllerWrapper
        : IConcurrentRepositoryDescriptionRouterSubscriber, IConcurrentFamilyCacheAccessComposition
    {
        /// <summary>
        /// Both arguments must be non-null. The two casts throw InvalidCastException when __value
        /// lacks either interface, so a wrapper can only be built over an object implementing both,
        /// and both fields refer to that same object.
        /// </summary>
        internal CallLoggerForConcurrentPredefinedFamilyCacheControllerWrapper(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentFamilyCacheAccessComposition)__value;
            __item1 = (IConcurrentRepositoryDescriptionRouterSubscriber)__value;
        }

        /// <summary>
        /// __value seen through the cache access interface; only GetOrAddDataCacheEntry uses it.
        /// </summary>
        private readonly IConcurrentFamilyCacheAccessComposition __item0;
        /// <summary>
        /// __value seen through the subscriber interface; Subscribe and Priority use it.
        /// </summary>
        private readonly IConcurrentRepositoryDescriptionRouterSubscriber __item1;
        private readonly ILogger _logger;

        public IDataCacheEntry<IPredefinedFamilyFacade> GetOrAddDataCacheEntry(Type familyType, FamilyId familyId)
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers.ConcurrentPredefinedFamilyCacheControllerWrapper.GetOrAddDataCacheEntry";
            var arguments = new StringBuilder();
            // Each argument is rendered through interpolation with a trailing space, so a null
            // familyType appears as empty text rather than throwing.
            arguments.Append(($"System.Type {nameof(familyType)} = {familyType} "));
            arguments.Append(($"Eldeza.ModelsRepository.DataProvider.FamilyId {nameof(familyId)} = {familyId} "));
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // Timing starts after the entry log, so the measured time covers the forwarded call
            // rather than the argument formatting.
            var watcher = System.Diagnostics.Stopwatch.StartNew();
            
            try
            {
                var result = __item0.GetOrAddDataCacheEntry(familyType, familyId);
                // Stopped before logging, so the reported milliseconds exclude the logging call
                // itself.
                watcher.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, watcher.ElapsedMilliseconds);
                return result;
            }
            catch (Exception __e)
            {
                // On failure, no elapsed time is logged; the exception goes out at Warning level
                // and the bare throw keeps its original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                throw;
            }
        }

        public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers.ConcurrentPredefinedFamilyCacheControllerWrapper.Subscribe";
            var arguments = new StringBuilder();
            arguments.Append(($"Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData {nameof(router)} = {router} "));
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var watcher = System.Diagnostics.Stopwatch.StartNew();
            
            try
            {
                __item1.Subscribe(router);
                watcher.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watcher.ElapsedMilliseconds);
                // A void call, so the success log carries only the elapsed time and no return
                // value.
                return;
            }
            catch (Exception __e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                throw;
            }
        }
        
        public SubscriberPriority Priority
        {
            get
            {
                var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers.ConcurrentPredefinedFamilyCacheControllerWrapper.get_Priority";
                var arguments = new StringBuilder();
                // A getter has no arguments, so the logged argument text is empty.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var watcher = System.Diagnostics.Stopwatch.StartNew();
                
                try
                {
                    var result = __item1.Priority;
                    watcher.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, watcher.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception __e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __e);
                    throw;
                }
            }
        }
    }
}
