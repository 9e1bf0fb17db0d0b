/*
 * Sends each call on to one wrapped ISpecificPredefinedDrawableFamilyDataBuilder and logs it on
 * the way. First comes a debug entry with the argument, then a debug entry with the returned value
 * and elapsed milliseconds. If the call throws, a warning with the exception is logged and the
 * exception is rethrown. Both the logger and the wrapped builder are fixed when the constructor
 * runs, so the wrapper adds logging and nothing else to what callers observe.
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
    internal sealed class CallLoggerForWorkingDrawingsRegisterInStampDrawableFamilyDataBuilder : ISpecificPredefinedDrawableFamilyDataBuilder
    {
        /// <summary>
        /// The builder to which both members delegate.
        /// </summary>
        readonly ISpecificPredefinedDrawableFamilyDataBuilder __item0;

        readonly ILogger _logger;

        /// <summary>
        /// ThrowIf.Argument.IsNull is applied to each argument before any assignment.
        /// </summary>
        internal CallLoggerForWorkingDrawingsRegisterInStampDrawableFamilyDataBuilder(ISpecificPredefinedDrawableFamilyDataBuilder __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }


        public IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(FamilyId familyId)
        {
            // This literal, not the runtime type's name, is the method name recorded in the logs.
            const string __method = "Eldeza.Bim.CacheControllers.Documentation.WorkingDrawingsRegisterInStampDrawableFamilyDataBuilder.GetOrAddDataCacheEntry";
            {
                var __arguments = new System.Text.StringBuilder();
                // familyId is formatted into the log text through its ToString.
                __arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
                _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
            }
            // Measurement begins after the entry log, so only the forwarded call is timed.
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The result comes straight from the wrapped builder and is returned as the same
                // object.
                var __result = __item0.GetOrAddDataCacheEntry(familyId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                // On this path the elapsed time is lost; only the method name and exception reach
                // the log.
                _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
                throw;
            }
        }


        public Type FacadeType
        {
            get
            {
                const string __method = "Eldeza.Bim.CacheControllers.Documentation.WorkingDrawingsRegisterInStampDrawableFamilyDataBuilder.get_FacadeType";
                {
                    var __arguments = new System.Text.StringBuilder();
                    // A getter has no arguments, so the logged Arguments value is empty.
                    _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
                }
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Nothing is remembered here; every read reaches the wrapped builder.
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
