/*
 * Applies the same call logging as the read-access counterpart, but around a creator of
 * write-access repositories. It logs the lifetime and path at debug level, forwards them to the
 * inner creator, and logs the result with its duration or the exception as a warning before
 * rethrowing. Nothing about the repository is altered or cached here.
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
internal sealed class CallLoggerForConcurrentExternalWriteAccessRepositoryCreator
    : IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository>
{
    /// <summary>
    /// Inner creator; the only object here that actually builds the repository.
    /// </summary>
    private readonly IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository> __item0;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentExternalWriteAccessRepositoryCreator(
        IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository> __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        __item0 = __value;
    }

    public IExternalWriteAccessRepository? Create(Eldeza.Container.ILifetime externalRepositoryLifetime, string repositoryPath)
    {
        const string FunctionName = "Eldeza.ModelsRepository.Implementation.ConcurrentExternalWriteAccessRepositoryCreator.Create";
        var argumentsBuilder = new StringBuilder();
        // Arguments are rendered by interpolation as type, name and value, each followed by a
        // space, and sent to the logger as one string.
        argumentsBuilder.Append($"Eldeza.Container.ILifetime externalRepositoryLifetime = {externalRepositoryLifetime} ");
        argumentsBuilder.Append($"string repositoryPath = {repositoryPath} ");
        _logger.Debug("{MethodName} is called {Arguments}", FunctionName, argumentsBuilder.ToString());
        var callDuration = Stopwatch.StartNew();
        try
        {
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
            // Exceptions are only logged, never swallowed; the caller receives the same exception
            // object.
            throw;
        }
    }
}
