/*
 * Wraps another clone-sources preprocessor and logs each Preprocess call without changing its
 * result. On entry it logs both arguments at Debug level. On success it logs the return value and
 * the elapsed milliseconds at Debug level. On failure it logs the exception at Warning level and
 * rethrows it to the caller.
 */
using System.Diagnostics;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ServerUtils.Cloning;
using Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;
using Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.CloningPreprocessing;

/// <summary>
/// Logs entry, <b>return value</b> or <b>exception</b> of the underlying <see cref="IConcurrentCloneSourcesPreprocessor"/>.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCloneSourcesPreprocessor : IConcurrentCloneSourcesPreprocessor
{
    private readonly Prisarix.Common.Logging.ILogger _logger;
    private readonly IConcurrentCloneSourcesPreprocessor _value;

    internal CallLoggerForConcurrentCloneSourcesPreprocessor(IConcurrentCloneSourcesPreprocessor value, Prisarix.Common.Logging.ILogger logger)
    {
        ThrowIf.Argument.IsNull(value);
        ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        _value = value;
    }

    /// <inheritdoc/>
    public ClonePreprocessingResult Preprocess(CloningMultipleObjectsData cloningData, IRepositoryReadAccess connection)
    {
        // The logged name is that of the wrapped implementation class, not of this proxy, so log
        // lines point at the real preprocessor.
        const string methodName = "Eldeza.ServerUtils.CloningPreprocessing.ConcurrentCloneSourcesPreprocessor.Preprocess";
        var messageBuilder = new System.Text.StringBuilder();
messageBuilder.Append($"Eldeza.ServerUtils.Cloning.CloningMultipleObjectsData cloningData = {cloningData} ");
messageBuilder.Append($"Eldeza.ModelsRepository.Connection.IRepositoryReadAccess connection = {connection} ");
_logger.Debug("{MethodName} is called {Arguments}", methodName, messageBuilder.ToString());
        // The stopwatch starts after the entry message is built, so formatting the arguments is
        // not included in the reported time.
        var stopWatch = Stopwatch.StartNew();

        try
        {
            var methodResult = _value.Preprocess(cloningData, connection);

            stopWatch.Stop();
// The elapsed time is logged only on success; a failing call gets no timing.
_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, methodResult, stopWatch.ElapsedMilliseconds);
            return methodResult;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw rethrows the original exception with its stack trace, so callers see
            // the same failure as without the proxy.
            throw;
        }
    }
}
