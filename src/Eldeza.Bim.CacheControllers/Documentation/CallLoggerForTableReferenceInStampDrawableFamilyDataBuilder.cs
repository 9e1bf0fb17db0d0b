/*
 * Wraps one ISpecificPredefinedDrawableFamilyDataBuilder and logs every call made to it. A debug
 * entry with the argument is written first, and a debug entry with the result and the elapsed
 * milliseconds follows a successful return. A warning holding the exception is written on failure,
 * and the exception is then rethrown. The logger and the wrapped builder never change after the
 * constructor, and callers receive the wrapped builder's results and exceptions unaltered.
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
    internal sealed class CallLoggerForTableReferenceInStampDrawableFamilyDataBuilder : ISpecificPredefinedDrawableFamilyDataBuilder
    {
        /// <summary>
        /// The builder both members forward to.
        /// </summary>
        readonly ISpecificPredefinedDrawableFamilyDataBuilder __item0;

        readonly ILogger _logger;

        /// <summary>
        /// ThrowIf.Argument.IsNull checks each argument before either field is assigned.
        /// </summary>
        internal CallLoggerForTableReferenceInStampDrawableFamilyDataBuilder(ISpecificPredefinedDrawableFamilyDataBuilder __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }


        public IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(FamilyId familyId)
        {
            // Logs identify the method by this literal rather than by the runtime type's name.
            const string __method = "Eldeza.Bim.CacheControllers.Documentation.TableReferenceInStampDrawableFamilyDataBuilder.GetOrAddDataCacheEntry";
            {
                var __arguments = new System.Text.StringBuilder();
                // familyId appears in the log through its ToString.
                __arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
                _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
            }
            // The stopwatch is started after the entry is logged, so its reading covers only the
            // delegated call.
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The cache entry is returned exactly as the wrapped builder gave it.
                var __result = __item0.GetOrAddDataCacheEntry(familyId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                // No elapsed time is recorded on this path; the warning holds only the method name
                // and the exception.
                _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
                throw;
            }
        }


        public Type FacadeType
        {
            get
            {
                const string __method = "Eldeza.Bim.CacheControllers.Documentation.TableReferenceInStampDrawableFamilyDataBuilder.get_FacadeType";
                {
                    var __arguments = new System.Text.StringBuilder();
                    // Getters have no arguments, so Arguments is logged as empty text.
                    _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
                }
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Every read is forwarded; the value is never stored here.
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
