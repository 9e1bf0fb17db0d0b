/*
 * Sits in front of an IDrawableFamilyDataCreator and logs every use of it. FamilyInterfaceType
 * reads and Create calls are forwarded to the wrapped instance. A debug entry is written before
 * the call, another with the result and whole elapsed milliseconds after it, and a warning if it
 * throws. The exception is rethrown with its stack trace intact, so the wrapper never changes what
 * callers receive.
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

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForReferenceAndAttachedDocumentsRegisterDataCreator : IDrawableFamilyDataCreator {
    /// <summary>
    /// The wrapped creator. Every member delegates to it and adds nothing of its own to the result.
    /// </summary>
    private readonly IDrawableFamilyDataCreator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForReferenceAndAttachedDocumentsRegisterDataCreator(IDrawableFamilyDataCreator __value, ILogger logger) {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public Type FamilyInterfaceType {
        get {
            string methodName =
                "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.ReferenceAndAttachedDocumentsRegisterDataCreator.get_FamilyInterfaceType";
            // The getter has no parameters, so the logged argument text is an empty string.
            StringBuilder sb = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            // Timing starts only after the call entry is written, so logging cost is not counted
            // in the reported time.
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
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
        string methodName =
            "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.ReferenceAndAttachedDocumentsRegisterDataCreator.Create";
        StringBuilder sb = new StringBuilder();
        // ToString of both arguments runs on every call, because the text is built before the
        // logger is asked to write anything.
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
