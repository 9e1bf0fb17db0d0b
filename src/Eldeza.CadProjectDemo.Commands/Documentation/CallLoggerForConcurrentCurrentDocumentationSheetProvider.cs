/*
 * Wraps an IConcurrentCurrentDocumentationSheetProvider and forwards each call to it unchanged.
 * Around every call it logs entry at Debug level, times the inner call with a Stopwatch and logs
 * the result with the elapsed milliseconds. If the inner call throws, it logs the exception at
 * Warning level and rethrows it. The constructor rejects a null inner provider or logger, so each
 * method can forward without further checks.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadProjectDemo.Commands.Documentation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentCurrentDocumentationSheetProvider : IConcurrentCurrentDocumentationSheetProvider
{
    /// <summary>
    /// Assigned in the constructor after its null guard; every public method forwards to this
    /// instance.
    /// </summary>
    private readonly IConcurrentCurrentDocumentationSheetProvider __item0 = null!;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentCurrentDocumentationSheetProvider(
          IConcurrentCurrentDocumentationSheetProvider __value,
          ILogger                          logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = __value;
    }

    public Boolean IsCurrentDocumentDocumentationSheet()
    {
        // A fixed string naming the implementation class's method, used as the MethodName property
        // in each log entry rather than this wrapper's name.
        String _log_MethodName = "Eldeza.CadProjectDemo.Commands.Documentation.ConcurrentCurrentDocumentationSheetProvider.IsCurrentDocumentDocumentationSheet";
        // Stays empty because the method has no parameters, so the entry log shows an empty
        // argument list.
        StringBuilder _log_Arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", _log_MethodName, _log_Arguments.ToString());
        Stopwatch _log_Stopwatch = Stopwatch.StartNew();

        try
        {
            var _log_ReturnValue = __item0.IsCurrentDocumentDocumentationSheet();
            _log_Stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _log_MethodName, _log_ReturnValue, _log_Stopwatch.ElapsedMilliseconds);
            return _log_ReturnValue;
        }
        catch(Exception _log_Exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _log_MethodName, _log_Exception);
            // The bare throw rethrows the same exception with its original stack trace, so callers
            // see the inner provider's failure unchanged.
            throw;
        }
    }

    public Boolean TryGetCurrentDocumentationSetId(out ModelId setId)
    {
        String _log_MethodName = "Eldeza.CadProjectDemo.Commands.Documentation.ConcurrentCurrentDocumentationSheetProvider.TryGetCurrentDocumentationSetId";
        StringBuilder _log_Arguments = new StringBuilder();
        _logger.Debug("{MethodName} is called {Arguments}", _log_MethodName, _log_Arguments.ToString());
        Stopwatch _log_Stopwatch = Stopwatch.StartNew();

        try
        {
            // The inner provider writes the out value straight into the caller's variable; only
            // the Boolean result appears in the log.
            var _log_ReturnValue = __item0.TryGetCurrentDocumentationSetId(out setId);
            _log_Stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _log_MethodName, _log_ReturnValue, _log_Stopwatch.ElapsedMilliseconds);
            return _log_ReturnValue;
        }
        catch(Exception _log_Exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", _log_MethodName, _log_Exception);
            throw;
        }
    }
}
