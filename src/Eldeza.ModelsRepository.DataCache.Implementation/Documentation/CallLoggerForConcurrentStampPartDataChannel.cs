/*
 * Wraps a single stamp part data channel in a logging proxy with the same pattern as the cache
 * proxy. Each of the two methods logs its name and arguments at debug level and forwards the call
 * unchanged. It then logs the elapsed milliseconds, and the returned entry where there is one. An
 * exception is logged at warning level and rethrown with its original stack trace.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using N = Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    /// <summary>
    /// Logged names use ConcurrentStampPartDataChannel, so entries read as if written by the
    /// wrapped channel.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentStampPartDataChannel : global::Eldeza.ModelsRepository.DataCache.Documentation.IConcurrentStampPartDataChannel {
        private readonly global::Eldeza.ModelsRepository.DataCache.Documentation.IConcurrentStampPartDataChannel __item0;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Unlike the cache proxy, this takes the interface type directly, so no cast can fail.
        /// Only the null checks guard construction.
        /// </summary>
        internal CallLoggerForConcurrentStampPartDataChannel(global::Eldeza.ModelsRepository.DataCache.Documentation.IConcurrentStampPartDataChannel __value, global::Prisarix.Common.Logging.ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }

        /// <inheritdoc/>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData> PushData(global::Eldeza.ModelsRepository.BasicData.Documentation.StampPartId partId, global::Eldeza.ModelsRepository.BasicData.Documentation.IStamp facade, global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts texts, bool isPlacementOverridden) {
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampPartDataChannel.PushData";
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.BasicData.Documentation.StampPartId partId = {partId} ");
            __Arguments.Append($"Eldeza.ModelsRepository.BasicData.Documentation.IStamp facade = {facade} ");
            __Arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts texts = {texts} ");
            // A bool interpolates as True or False.
            __Arguments.Append($"bool isPlacementOverridden = {isPlacementOverridden} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                // The returned entry is logged and passed back unchanged.
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IStampData> __ReturnValue = this.__item0.PushData(partId: partId, facade: facade, texts: texts, isPlacementOverridden: isPlacementOverridden);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __ReturnValue, __Stopwatch.ElapsedMilliseconds);

                return __ReturnValue;
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void ClearData(global::Eldeza.ModelsRepository.BasicData.Documentation.StampPartId partId) {
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampPartDataChannel.ClearData";
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.BasicData.Documentation.StampPartId partId = {partId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                this.__item0.ClearData(partId: partId);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __Stopwatch.ElapsedMilliseconds);
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }
    }
}
