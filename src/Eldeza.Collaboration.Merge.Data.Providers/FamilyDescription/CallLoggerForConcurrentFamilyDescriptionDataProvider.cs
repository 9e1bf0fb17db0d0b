/*
 * Logs every call to an IConcurrentFamilyDescriptionDataProvider while delegating unchanged to the
 * wrapped instance. It writes the formatted argument at debug level, times the inner GetData, and
 * then logs either the result with elapsed milliseconds or a warning with the exception, which it
 * rethrows.
 */
using System.Diagnostics;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyDescriptionDataProvider : IConcurrentFamilyDescriptionDataProvider
{
    private const string MethodName = "Eldeza.Collaboration.Merge.Data.Providers.FamilyDescription.ConcurrentFamilyDescriptionDataProvider.GetData";

    private readonly IConcurrentFamilyDescriptionDataProvider _inner;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentFamilyDescriptionDataProvider(
            IConcurrentFamilyDescriptionDataProvider inner,
            ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(inner);
        Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        _inner = inner;
    }

    public IFamilyDescriptionData GetData(IFamilyDescription familyDescription)
    {
        var arguments =
            $"Eldeza.ModelsRepository.Families.IFamilyDescription familyDescription = {familyDescription} ";

        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments);
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The result is returned as is; the wrapper neither caches nor alters it.
            var result = _inner.GetData(familyDescription);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
            // A bare throw keeps the inner provider's stack trace, so the wrapper stays
            // transparent to callers apart from the warning.
            throw;
        }
    }
}
