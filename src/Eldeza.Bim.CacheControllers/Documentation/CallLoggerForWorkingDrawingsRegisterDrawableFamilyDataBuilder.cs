/*
 * Forwards each call to a single wrapped ISpecificPredefinedDrawableFamilyDataBuilder and writes
 * log entries around it. A debug entry with the argument precedes the call, and a debug entry with
 * the result and elapsed milliseconds follows it. When the call throws, a warning with the
 * exception is logged before the exception is rethrown. The logger and the builder are fixed in
 * the constructor, and the wrapper returns results and propagates exceptions exactly as the
 * builder does.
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
    internal sealed class CallLoggerForWorkingDrawingsRegisterDrawableFamilyDataBuilder : ISpecificPredefinedDrawableFamilyDataBuilder
    {
        /// <summary>
        /// The wrapped builder that receives every forwarded call.
        /// </summary>
        readonly ISpecificPredefinedDrawableFamilyDataBuilder __item0;

        readonly ILogger _logger;

        /// <summary>
        /// Both arguments are checked by ThrowIf.Argument.IsNull before the fields are assigned.
        /// </summary>
        internal CallLoggerForWorkingDrawingsRegisterDrawableFamilyDataBuilder(ISpecificPredefinedDrawableFamilyDataBuilder __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }


        public IDataCacheEntry<IDrawableFamilyData> GetOrAddDataCacheEntry(FamilyId familyId)
        {
            // Log output names the method with this literal, not with this class's name.
            const string __method = "Eldeza.Bim.CacheControllers.Documentation.WorkingDrawingsRegisterDrawableFamilyDataBuilder.GetOrAddDataCacheEntry";
            {
                var __arguments = new System.Text.StringBuilder();
                // The interpolation writes familyId using its ToString.
                __arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyId familyId = {familyId} ");
                _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
            }
            // Timing starts after the first log entry, so that entry's cost is not counted.
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The wrapper passes back the same entry object it receives from the builder.
                var __result = __item0.GetOrAddDataCacheEntry(familyId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __method, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                // When the call throws, the stopwatch is not stopped and no duration is logged.
                _logger.Warning("{MethodName} throws {@Exception}", __method, __exception);
                throw;
            }
        }


        public Type FacadeType
        {
            get
            {
                const string __method = "Eldeza.Bim.CacheControllers.Documentation.WorkingDrawingsRegisterDrawableFamilyDataBuilder.get_FacadeType";
                {
                    var __arguments = new System.Text.StringBuilder();
                    // Since a getter has no arguments, the Arguments value logged here is empty.
                    _logger.Debug("{MethodName} is called {Arguments}", __method, __arguments.ToString());
                }
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Each read asks the wrapped builder again rather than keeping a copy.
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
