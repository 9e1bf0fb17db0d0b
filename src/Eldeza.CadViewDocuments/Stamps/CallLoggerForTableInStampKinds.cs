/*
 * Forwards the lookup that maps a table-in-stamp data cache entry to its table-in-stamp kind, and
 * logs the call around it. It writes a Debug entry with the rendered entry before the call, and a
 * Debug entry with the returned kind and the elapsed whole milliseconds after the call. An
 * exception is logged as a Warning and rethrown.
 */
namespace Eldeza.CadViewDocuments.Stamps
{
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.BasicData.Documentation;
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.ModelsRepository.DataCache.Documentation;
    using Guard;
    using Prisarix.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.Text;
    
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForTableInStampKinds
        : ITableInStampKinds
    {
        internal CallLoggerForTableInStampKinds(
            ITableInStampKinds __value,
            ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // The inner lookup is stored after both null checks and is the only target of Of.
            __item0 = __value;
        }
        
        private readonly ITableInStampKinds __item0;
        private readonly ILogger _logger;
        
        public ITableInStampKind Of(
            IDataCacheEntry<ITableInStampData<ITableInStamp>> tableDataEntry)
        {
            var methodName = "Eldeza.CadViewDocuments.Stamps.TableInStampKinds.Of";
            var argumentsBuilder = new StringBuilder();
            // The data cache entry is rendered through its ToString, so the log shows only what
            // that method returns for the entry.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ITableInStampData<Eldeza.ModelsRepository.BasicData.Documentation.ITableInStamp>> tableDataEntry = {tableDataEntry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // The entry passes straight to the inner lookup, so the choice of kind, and any
                // failure for an unknown table, come from that lookup.
                var __result = this.__item0.Of(tableDataEntry);
                stopwatch.Stop();
                // The returned kind is logged as ReturnValue before the same instance goes back to
                // the caller.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
