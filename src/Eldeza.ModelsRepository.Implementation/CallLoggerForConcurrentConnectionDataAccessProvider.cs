/*
 * Wraps another IConcurrentConnectionDataAccessProvider and logs each NewConnectionQueries call.
 * It writes the arguments at debug level, times the inner call, then logs either the returned
 * value with its elapsed milliseconds or the exception as a warning before rethrowing it. Results
 * and exceptions pass through unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.Implementation.Connection;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.Implementation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentConnectionDataAccessProvider
    : IConcurrentConnectionDataAccessProvider
{
    /// <summary>
    /// The wrapped provider that does the real work; it is set once and called on every request.
    /// </summary>
    private readonly IConcurrentConnectionDataAccessProvider __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentConnectionDataAccessProvider(
        IConcurrentConnectionDataAccessProvider __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public IRepositoryConnectionDataAccess? NewConnectionQueries(IRepositoryConnection connection, IRepositoryDataProvider dataProvider, bool cacheEnabled)
    {
        // The logged method name is this fixed string, so renaming the wrapped class or method
        // does not change what appears in the log.
        const string FunctionName = "Eldeza.ModelsRepository.Implementation.ConcurrentConnectionDataAccessProvider.NewConnectionQueries";
        // The argument text is built before the logger is called, so the formatting cost is paid
        // on every call whatever the active log level.
        var argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.Implementation.Connection.IRepositoryConnection connection = {connection} ");
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProviderAccess.IRepositoryDataProvider dataProvider = {dataProvider} ");
        argumentsBuilder.Append($"bool cacheEnabled = {cacheEnabled} ");
        _logger.Debug("{MethodName} is called {Arguments}", FunctionName, argumentsBuilder.ToString());
        var callDuration = Stopwatch.StartNew();
        try
        {
            var retValue = __item0.NewConnectionQueries(connection, dataProvider, cacheEnabled);
            // Stopped before logging so the reported time covers only the inner call.
            callDuration.Stop();
            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                FunctionName,
                retValue,
                callDuration.ElapsedMilliseconds
            );
            return retValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", FunctionName, ex);
            // A bare throw keeps the original stack trace; no duration is logged on this path.
            throw;
        }
    }
}
