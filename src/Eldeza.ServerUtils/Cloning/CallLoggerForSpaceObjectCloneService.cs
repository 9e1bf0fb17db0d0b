/*
 * Decorates an ISpaceObjectCloneService with logging. Each call is logged at debug level with its
 * arguments, passed unchanged to the wrapped instance, and timed with a stopwatch. A normal return
 * is logged with the elapsed milliseconds, plus the returned value where there is one. An
 * exception is logged as a warning and rethrown, so callers get the same result or failure as from
 * the wrapped service.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ServerUtils.Cloning;
[DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForSpaceObjectCloneService : ISpaceObjectCloneService {
    /// <summary>
    /// The wrapped service that receives every call; it is set once in the constructor and is never
    /// null.
    /// </summary>
    private readonly ISpaceObjectCloneService __item0;
    private readonly ILogger _logger;

    internal CallLoggerForSpaceObjectCloneService(
        ISpaceObjectCloneService __value,
        ILogger logger) {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    /// <summary>
    /// Arguments are rendered through string interpolation before the call, so this text is built
    /// whether or not the logger writes debug output.
    /// </summary>
    public void CloneObjects(RepositoryWriteAccess connection, CloningMultipleObjectsInfo cloningInfo) {
        var methodName = "Eldeza.ServerUtils.Cloning.SpaceObjectCloneService.CloneObjects";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess connection = {connection} ");
        arguments.Append($"Eldeza.ModelsRepository.BasicData.CloningMultipleObjectsInfo cloningInfo = {cloningInfo} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try {
            __item0.CloneObjects(connection, cloningInfo);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
        } catch (Exception ex) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }

    public List<InstanceId> CloneAndGetObjects(RepositoryWriteAccess connection, CloningMultipleObjectsInfo cloningInfo) {
        var methodName = "Eldeza.ServerUtils.Cloning.SpaceObjectCloneService.CloneAndGetObjects";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.RepositoryWriteAccess connection = {connection} ");
        arguments.Append($"Eldeza.ModelsRepository.BasicData.CloningMultipleObjectsInfo cloningInfo = {cloningInfo} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try {
            var returnVal = __item0.CloneAndGetObjects(connection, cloningInfo);
            stopWatch.Stop();
            // The returned list is passed as a structured value, so its rendering in the log
            // depends on the logger.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnVal, stopWatch.ElapsedMilliseconds);
            return returnVal;
        } catch (Exception ex) {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
            throw;
        }
    }
}
