/*
 * Wraps an IDrawableFamilyDataCreator in a logging layer. The constructor stores the inner creator
 * and the logger. Both FamilyInterfaceType and Create log a debug entry, delegate to the inner
 * creator, and then log the result with its elapsed time. If the inner call throws, a warning with
 * the exception is logged and the same exception propagates to the caller.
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
/// The debugger steps over this class, so stepping into a call lands in the inner creator.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForStampDataCreator : IDrawableFamilyDataCreator {
    private readonly IDrawableFamilyDataCreator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForStampDataCreator(IDrawableFamilyDataCreator __value, ILogger logger) {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public Type FamilyInterfaceType {
        get {
            string methodName =
                "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.StampDataCreator.get_FamilyInterfaceType";
            StringBuilder sb = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                // Property reads are timed the same way as Create, so a read that finishes in
                // under one millisecond is logged as 0.
                Type returnValue = __item0.FamilyInterfaceType;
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

    public IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection) {
        // The name logged for Create is a fixed string naming StampDataCreator.Create, whatever
        // the inner creator's real type is.
        string methodName =
            "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.StampDataCreator.Create";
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
            // Bare throw rethrows the caught exception with its original stack trace, unlike throw
            // ex.
            throw;
        }
    }
}
