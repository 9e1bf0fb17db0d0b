/*
 * Decorates an IDrawableFamilyDataCreator with call logging. Both FamilyInterfaceType and Create
 * pass straight through to the wrapped creator, while debug entries record each call, its
 * arguments, its result and the elapsed whole milliseconds. A failure is logged as a warning and
 * then rethrown, so callers see the same exception they would get without the wrapper.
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
internal sealed class CallLoggerForParametricGraphicDataCreator : IDrawableFamilyDataCreator {
    private readonly IDrawableFamilyDataCreator __item0;
    private readonly ILogger _logger;

    internal CallLoggerForParametricGraphicDataCreator(IDrawableFamilyDataCreator __value, ILogger logger) {
        ThrowIf.Argument.IsNull(__value, nameof(__value));
        ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public Type FamilyInterfaceType {
        get {
            // The logged name is a fixed string naming ParametricGraphicDataCreator's getter, not
            // this wrapper's.
            string methodName =
                "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.ParametricGraphicDataCreator.get_FamilyInterfaceType";
            // A getter takes no arguments, so the builder stays empty and the call entry logs an
            // empty argument string.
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

    /// <summary>
    /// Both arguments are formatted into one string by interpolation, and each part ends in a
    /// space. A null argument formats as nothing, so the label still appears with no value after
    /// it.
    /// </summary>
    public IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection) {
        string methodName =
            "Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating.ParametricGraphicDataCreator.Create";
        StringBuilder sb = new StringBuilder();
        sb.Append($"Eldeza.ModelsRepository.BasicData.IDrawable family = {family} ");
        sb.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess readConnection = {readConnection} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
        Stopwatch stopwatch = Stopwatch.StartNew();
        try {
            IDataCacheEntry<IDrawableFamilyData> returnValue = __item0.Create(family, readConnection);
            stopwatch.Stop();
            // ElapsedMilliseconds truncates, so a call taking 2.7 ms is logged as 2.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue,
                stopwatch.ElapsedMilliseconds);
            return returnValue;
        } catch(Exception ex) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
