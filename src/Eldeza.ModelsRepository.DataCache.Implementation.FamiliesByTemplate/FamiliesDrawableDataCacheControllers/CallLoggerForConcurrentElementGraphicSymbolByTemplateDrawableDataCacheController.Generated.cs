/*
 * Wraps another IConcurrentFamilyByTemplateDrawableDataCacheController and forwards each call to
 * it unchanged, adding debug logging around the call. Each member follows one pattern: it logs the
 * method name and argument text, starts a stopwatch, calls the wrapped controller, then logs the
 * return value with the elapsed milliseconds and returns it. If the wrapped call throws, the
 * exception is logged as a warning and rethrown, so callers see the same result or failure they
 * would without the wrapper. The logged names refer to
 * ConcurrentElementGraphicSymbolByTemplateDrawableDataCacheController, not to this class.
 */
using System;
using Eldeza.Interceptors;

namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers
{
    /// <summary>
    /// The debugger steps over these members, so stepping into a call goes straight on into the
    /// wrapped controller.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentElementGraphicSymbolByTemplateDrawableDataCacheController : IConcurrentFamilyByTemplateDrawableDataCacheController
    {
        /// <summary>
        /// Both arguments are required, and the guards reject a null before any field is set, so no
        /// member has to check the fields again.
        /// </summary>
        internal CallLoggerForConcurrentElementGraphicSymbolByTemplateDrawableDataCacheController(IConcurrentFamilyByTemplateDrawableDataCacheController __value, Prisarix.Common.Logging.ILogger logger)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = __value;
        }
        /// <summary>
        /// The wrapped controller that receives every forwarded call and produces every value this
        /// class returns.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.IConcurrentFamilyByTemplateDrawableDataCacheController __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Returns exactly what the wrapped Contains returns for familyId; the wrapper adds only
        /// the two debug entries around it.
        /// </summary>
        public global::System.Boolean Contains(Eldeza.ModelsRepository.DataProvider.FamilyId familyId)
        {
            const global::System.String __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.ConcurrentElementGraphicSymbolByTemplateDrawableDataCacheController.Contains";
            var __args__ = new global::System.Text.StringBuilder();
            // The argument text uses familyId's string form and is built before the debug call, so
            // it is produced on every call.
            __args__.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __args__.ToString());
            // Timing starts after the call entry is logged and stops before the result is logged,
            // so the elapsed time covers only the wrapped call.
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
                // On failure the stopwatch is never stopped and no elapsed time is logged; the
                // bare throw rethrows the same exception with its original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// Hands family to the wrapped controller and returns its cache entry as is; the wrapper
        /// does no checks of its own, so a null family reaches the wrapped controller.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IDrawableFamilyData> PushData(Eldeza.ModelsRepository.BasicData.IDrawable family)
        {
            const global::System.String __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.ConcurrentElementGraphicSymbolByTemplateDrawableDataCacheController.PushData";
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
                const global::System.String __methodName__ = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.FamiliesDrawableDataCacheControllers.ConcurrentElementGraphicSymbolByTemplateDrawableDataCacheController.get_FamilyFacadeType";
                var __args__ = new global::System.Text.StringBuilder();
                // A getter has no arguments, so the builder stays empty and the call entry ends
                // with an empty argument text.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName__, __args__.ToString());
                var __stopwatch__ = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The value is read from the wrapped controller on every access; nothing is
                    // cached here.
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
