/*
 * Forwards calls to a single ISpecificPredefinedDrawableFamilyDataBuilder and logs each one.
 * Before the call it writes a debug entry with the argument; after it, a debug entry with the
 * result and elapsed milliseconds; on failure, a warning carrying the exception, which is then
 * rethrown. The logger and the wrapped builder are set once in the constructor and never change.
 * Results and exceptions pass through untouched, so callers behave as if they held the wrapped
 * builder itself.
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
    internal sealed class CallLoggerForReferenceAndAttachedDocumentsRegisterDrawableFamilyDataBuilder : ISpecificPredefinedDrawableFamilyDataBuilder
    {
        /// <summary>
        /// The wrapped builder; both members delegate to it.
        /// </summary>
        readonly ISpecificPredefinedDrawableFamilyDataBuilder __item0;

        readonly ILogger _logger;

        /// <summary>
        /// Both arguments go through ThrowIf.Argument.IsNull before any field is assigned.
        /// </summary>
        internal CallLoggerForReferenceAndAttachedDocumentsRegisterDrawableFamilyDataBuilder(ISpecificPredefinedDrawableFamilyDataBuilder __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }


        public IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(FamilyId familyId)
        {
            // Logs show this literal, not the runtime type's name, so log searches must use it.
            const string __method = "Eldeza.Bim.CacheControllers.Documentation.ReferenceAndAttachedDocumentsRegisterDrawableFamilyDataBuilder.GetOrAddDataCacheEntry";
            {
                var __arguments = new System.Text.StringBuilder();
                // The interpolation formats familyId through its ToString.
                __arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
                _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
            }
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The cache entry returned is the very object the wrapped builder gave, logged via
                // its ToString.
                var __result = __item0.GetOrAddDataCacheEntry(familyId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                // When the call fails, elapsed time is not logged and the stopwatch is simply
                // abandoned.
                _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
                throw;
            }
        }


        public Type FacadeType
        {
            get
            {
                const string __method = "Eldeza.Bim.CacheControllers.Documentation.ReferenceAndAttachedDocumentsRegisterDrawableFamilyDataBuilder.get_FacadeType";
                {
                    var __arguments = new System.Text.StringBuilder();
                    // A getter has no arguments, so the Arguments slot is logged as empty text.
                    _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
                }
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Each read of FacadeType calls the wrapped builder again; nothing is cached
                    // here.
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
