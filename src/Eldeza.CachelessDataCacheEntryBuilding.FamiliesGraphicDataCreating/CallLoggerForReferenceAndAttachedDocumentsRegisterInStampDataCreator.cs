/*
 * Adds logging around an IDrawableFamilyDataCreator without changing its behaviour. Each access to
 * FamilyInterfaceType and each Create call is written to the debug log with its arguments,
 * forwarded to the wrapped creator, and written again with the returned value and the time taken.
 * Exceptions are logged as warnings and rethrown by bare throw, so neither the exception object
 * nor its stack trace differs from a direct call.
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
internal sealed class CallLoggerForReferenceAndAttachedDocumentsRegisterInStampDataCreator : IDrawableFamilyDataCreator {
    private readonly IDrawableFamilyDataCreator __item0;
    private readonly ILogger _logger;

    /// <summary>
    /// Null for either dependency is refused here, so the members below can use both fields without
    /// further checks.
    /// </summary>
    internal CallLoggerForReferenceAndAttachedDocumentsRegisterInStampDataCreator(IDrawableFamilyDataCreator __value, ILogger logger) {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public Type FamilyInterfaceType {
        get {
            // The logged name is a fixed string for
            // ReferenceAndAttachedDocumentsRegisterInStampDataCreator's getter, so entries carry
            // that name rather than this wrapper's.
            string methodName =
                "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.ReferenceAndAttachedDocumentsRegisterInStampDataCreator.get_FamilyInterfaceType";
            StringBuilder sb = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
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
            "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.ReferenceAndAttachedDocumentsRegisterInStampDataCreator.Create";
        StringBuilder sb = new StringBuilder();
        sb.Append($"Eldeza.ModelsRepository.BasicData.IDrawable family = {family} ");
        sb.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readConnection = {readConnection} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try {
            IDataCacheEntry<IDrawableFamilyData> returnValue = __item0.Create(family, readConnection);
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number that drops the fraction, so a Create taking
            // 14.8 ms is logged as 14.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue,
                stopwatch.ElapsedMilliseconds);
            return returnValue;
        } catch(Exception ex) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
