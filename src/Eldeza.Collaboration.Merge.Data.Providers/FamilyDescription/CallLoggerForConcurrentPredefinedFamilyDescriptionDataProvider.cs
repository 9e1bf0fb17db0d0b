/*
 * Logs every call to an IConcurrentPredefinedFamilyDescriptionDataProvider while delegating
 * unchanged to the wrapped instance. It writes the formatted argument at debug level, times the
 * inner GetData, and logs the result with elapsed milliseconds on success. If the call throws, it
 * logs a warning and rethrows the exception.
 */
using System.Diagnostics;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentPredefinedFamilyDescriptionDataProvider : IConcurrentPredefinedFamilyDescriptionDataProvider
{
    private const string MethodName = "Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription.ConcurrentPredefinedFamilyDescriptionDataProvider.GetData";

    private readonly IConcurrentPredefinedFamilyDescriptionDataProvider _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentPredefinedFamilyDescriptionDataProvider(
            IConcurrentPredefinedFamilyDescriptionDataProvider inner,
            ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(inner);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _inner = inner;
    }

    public IPredefinedFamilyDescriptionData GetData(IPredefinedFamilyDescription familyDescription)
    {
        var arguments =
            $"Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription familyDescription = {familyDescription} ";

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        // Stopped before the result is logged so the timing excludes logging; on an exception it
        // is not stopped and its time is not logged.
        try
        {
            var result = _inner.GetData(familyDescription);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // A bare throw keeps the original stack trace, so the exception reaches callers
            // exactly as the inner provider raised it.
            throw;
        }
    }
}
