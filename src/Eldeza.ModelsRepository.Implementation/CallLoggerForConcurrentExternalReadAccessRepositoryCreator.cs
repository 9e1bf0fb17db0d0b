/*
 * Wraps another IConcurrentExternalRepositoryCreator for read-access repositories and logs every
 * Create call. It logs the arguments at debug level before the call, then the returned repository
 * and elapsed milliseconds, or the exception as a warning before it is rethrown. The lifetime and
 * path reach the inner creator unchanged, and a null result is returned as is.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Implementation;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.
Implementation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentExternalReadAccessRepositoryCreator
    : IConcurrentExternalRepositoryCreator<IExternalReadAccessRepository>
{
    private readonly IConcurrentExternalRepositoryCreator<IExternalReadAccessRepository> __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentExternalReadAccessRepositoryCreator(
        IConcurrentExternalRepositoryCreator<IExternalReadAccessRepository> __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public IExternalReadAccessRepository? Create(Eldeza.Container.ILifetime externalRepositoryLifetime, string repositoryPath)
    {
        // Fixed log name of the wrapped creator's method, independent of this class's own name.
        const string FunctionName = "Eldeza.ModelsRepository.Implementation.ConcurrentExternalReadAccessRepositoryCreator.Create";
        var argumentsBuilder = new StringBuilder();
        argumentsBuilder.Append($"Eldeza.Container.ILifetime externalRepositoryLifetime = {externalRepositoryLifetime} ");
        argumentsBuilder.Append($"string repositoryPath = {repositoryPath} ");
        _logger.Debug("{MethodName} is called {Arguments}", FunctionName, argumentsBuilder.ToString());
        var callDuration = Stopwatch.StartNew();
        try
        {
            // Timing starts just before this call and stops right after it, so log formatting is
            // not counted.
            var retValue = __item0.Create(externalRepositoryLifetime, repositoryPath);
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
            // Rethrown with the original stack trace, so callers see the inner creator's failure.
            throw;
        }
    }
}
