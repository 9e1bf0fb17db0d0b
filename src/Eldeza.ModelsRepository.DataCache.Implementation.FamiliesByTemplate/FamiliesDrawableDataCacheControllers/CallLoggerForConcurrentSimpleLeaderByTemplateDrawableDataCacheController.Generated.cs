/*
 * Decorates another IConcurrentFamilyByTemplateDrawableDataCacheController with call logging and
 * otherwise forwards each call to it. For each member it logs the method name and argument text at
 * debug level, times the wrapped call with a stopwatch, logs the return value and the
 * milliseconds, and returns that same value. Exceptions from the wrapped controller are logged as
 * warnings and rethrown, so caller-visible behavior matches the wrapped controller. The logged
 * names refer to ConcurrentSimpleLeaderByTemplateDrawableDataCacheController.
 */
using System;
using Eldeza.Interceptors;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers
{
    /// <summary>
    /// Marked so the debugger steps over the wrapper and stepping into a call goes on into the
    /// wrapped controller.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentSimpleLeaderByTemplateDrawableDataCacheController : IConcurrentFamilyByTemplateDrawableDataCacheController
    {
        /// <summary>
        /// Neither argument may be null; the guards throw before any field is set, so every member
        /// can rely on both fields.
        /// </summary>
        internal CallLoggerForConcurrentSimpleLeaderByTemplateDrawableDataCacheController(IConcurrentFamilyByTemplateDrawableDataCacheController __value, Prisarix.Common.Logging.ILogger logger)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        /// <summary>
        /// Receives every forwarded call; all results come from this controller.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.IConcurrentFamilyByTemplateDrawableDataCacheController __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Passes familyId through and returns the wrapped answer unchanged, with one debug entry
        /// before the call and one after.
        /// </summary>
        public global::System.Boolean Contains(Eldeza.ModelsRepository.DataProvider.FamilyId familyId)
        {
            const global::System.String __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.ConcurrentSimpleLeaderByTemplateDrawableDataCacheController.Contains";
            var __args__ = new global::System.Text.StringBuilder();
            // The argument text is built from familyId's string form ahead of the log call, so it
            // is built on every call.
            __args__.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __args__.ToString());
            // Only the wrapped call falls between start and stop, so the logged duration leaves
            // out the wrapper's own logging.
            var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue__ = __item0.Contains(familyId);
                __stopwatch__.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __returnValue__, __stopwatch__.ElapsedMilliseconds);
                return __returnValue__;
            }
            catch (global::System.Exception __ex__)
            {
                // When the wrapped call throws, no duration is logged and the stopwatch stays
                // running; the bare throw rethrows the original exception with its stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// The wrapped controller's cache entry for family is returned as is; the wrapper validates
        /// nothing, so a null family is handed on.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableFamilyData> PushData(Eldeza.ModelsRepository.BasicData.IDrawable family)
        {
            const global::System.String __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.ConcurrentSimpleLeaderByTemplateDrawableDataCacheController.PushData";
            var __args__ = new global::System.Text.StringBuilder();
            __args__.Append($"Eldeza.ModelsRepository.BasicData.IDrawable family = {family} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __args__.ToString());
            var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue__ = __item0.PushData(family);
                __stopwatch__.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __returnValue__, __stopwatch__.ElapsedMilliseconds);
                return __returnValue__;
            }
            catch (global::System.Exception __ex__)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        public global::System.Type FamilyFacadeType
        {
            get
            {
                const global::System.String __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.ConcurrentSimpleLeaderByTemplateDrawableDataCacheController.get_FamilyFacadeType";
                var __args__ = new global::System.Text.StringBuilder();
                // With no arguments to add, the builder stays empty and the entry log carries an
                // empty argument text.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __args__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The type is fetched from the wrapped controller on every read; nothing is
                    // stored here.
                    var __returnValue__ = __item0.FamilyFacadeType;
                    __stopwatch__.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __returnValue__, __stopwatch__.ElapsedMilliseconds);
                    return __returnValue__;
                }
                catch (global::System.Exception __ex__)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
    }
}
