/*
 * Wraps an IConcurrentDrawableFamiliesDataCreator so that each Create call is logged at debug
 * level, first with its arguments and then with its result and elapsed time. Any exception is
 * logged as a warning and rethrown unchanged. The wrapped instance does all the work; this class
 * only adds logging around it.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this wrapper and into the wrapped creator.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentDrawableFamiliesDataCreator : IConcurrentDrawableFamiliesDataCreator {
    private readonly IConcurrentDrawableFamiliesDataCreator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentDrawableFamiliesDataCreator(IConcurrentDrawableFamiliesDataCreator __value, ILogger logger) {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// The stopwatch starts after the call entry is logged, so the timing covers only the wrapped
    /// call. On a throw no time is logged, and bare throw keeps the original stack trace.
    /// </summary>
    public IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection) {
        string methodName =
            "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.ConcurrentDrawableFamiliesDataCreator.Create";
        StringBuilder sb = new StringBuilder();
        sb.Append($"Eldeza.ModelsRepository.BasicData.IDrawable family = {family} ");
        sb.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readConnection = {readConnection} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try {
            IDataCacheEntry<IDrawableFamilyData> returnValue = __item0.Create(family, readConnection);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue,
                stopwatch.ElapsedMilliseconds);
            return returnValue;
        } catch(Exception ex) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
