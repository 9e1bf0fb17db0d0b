/*
 * Forwards calls to one ISpecificPredefinedDrawableFamilyDataBuilder and records each one in the
 * log. A debug entry with the argument comes before the call, and a debug entry with the result
 * and elapsed milliseconds comes after it. If the call throws, a warning holding the exception is
 * written and the exception is rethrown. The logger and the wrapped builder are fixed in the
 * constructor, and results and exceptions reach the caller exactly as the wrapped builder produced
 * them.
 */
using System;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.CacheControllers.Documentation
{
    /// <exclude />
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForReferenceAndAttachedDocumentsRegisterInStampDrawableFamilyDataBuilder : ISpecificPredefinedDrawableFamilyDataBuilder
    {
        /// <summary>
        /// The builder every call is forwarded to.
        /// </summary>
        readonly ISpecificPredefinedDrawableFamilyDataBuilder __item0;

        readonly ILogger _logger;

        /// <summary>
        /// Each argument is passed to ThrowIf.Argument.IsNull before the fields are set.
        /// </summary>
        internal CallLoggerForReferenceAndAttachedDocumentsRegisterInStampDrawableFamilyDataBuilder(ISpecificPredefinedDrawableFamilyDataBuilder __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }


        public IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(FamilyId familyId)
        {
            // This fixed string is what identifies the method in log entries, independent of this
            // class's own name.
            const string __method = "Eldeza.Bim.CacheControllers.Documentation.ReferenceAndAttachedDocumentsRegisterInStampDrawableFamilyDataBuilder.GetOrAddDataCacheEntry";
            {
                var __arguments = new System.Text.StringBuilder();
                // The interpolation renders familyId through its ToString.
                __arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
                _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
            }
            // The stopwatch starts only after the entry log, so that log write is excluded from
            // the timing.
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The result is handed back unchanged; the wrapper neither caches nor alters it.
                var __result = __item0.GetOrAddDataCacheEntry(familyId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
                // The bare throw keeps the original stack trace, so callers see the wrapped
                // builder's failure as is.
                throw;
            }
        }


        public Type FacadeType
        {
            get
            {
                const string __method = "Eldeza.Bim.CacheControllers.Documentation.ReferenceAndAttachedDocumentsRegisterInStampDrawableFamilyDataBuilder.get_FacadeType";
                {
                    var __arguments = new System.Text.StringBuilder();
                    // No arguments exist for a getter, so an empty string is logged for Arguments.
                    _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
                }
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Nothing is cached, so every read goes to the wrapped builder.
                    var __result = __item0.FacadeType;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
                    throw;
                }
            }
        }
    }
}
