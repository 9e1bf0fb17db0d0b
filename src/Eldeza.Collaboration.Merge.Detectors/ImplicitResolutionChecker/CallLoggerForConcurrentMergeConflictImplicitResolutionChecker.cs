/*
 * Wraps another implicit-resolution checker and passes ResolvedImplicitly straight through to it.
 * Arguments are logged at Debug before the call, and the result with elapsed milliseconds at Debug
 * after it. An exception is logged at Warning and then rethrown. The return value and any
 * exception reach the caller exactly as the inner checker produced them.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.Logging;
using System.Runtime.CompilerServices;
using System.Text;

namespace Eldeza.Collaboration.Merge.Detectors.ImplicitResolutionChecker;

/// <summary>
/// The debugger steps over this wrapper's code, so stepping into ResolvedImplicitly carries on into
/// the wrapped checker.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentMergeConflictImplicitResolutionChecker : IConcurrentMergeConflictImplicitResolutionChecker
{
    /// <summary>
    /// Inner checker that does the real work; set once in the constructor and never replaced.
    /// </summary>
    private readonly IConcurrentMergeConflictImplicitResolutionChecker __item0;

    private readonly ILogger _logger;

    /// <summary>
    /// Throws for a null checker or logger, so the method below can use both fields without checks.
    /// </summary>
    internal CallLoggerForConcurrentMergeConflictImplicitResolutionChecker(IConcurrentMergeConflictImplicitResolutionChecker __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = __value;
    }

    public bool ResolvedImplicitly(IMergeRepositoryReadAccess readAccess, IMergeConflict conflict)
    {
        // The logged name is that of the inner ConcurrentMergeConflictImplicitResolutionChecker,
        // not this wrapper.
        const string __methodName = "Eldeza.Collaboration.Merge.Detectors.ImplicitResolutionChecker.ConcurrentMergeConflictImplicitResolutionChecker.ResolvedImplicitly";
        
        var __logMessageBuilder = new StringBuilder();
        // Interpolation calls ToString on each argument, and a null argument renders as empty text
        // after the equals sign.
        __logMessageBuilder.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        __logMessageBuilder.Append($"Eldeza.Collaboration.Merge.Data.IMergeConflict conflict = {conflict} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __logMessageBuilder.ToString());
        // Timing starts after the entry log, so the reported milliseconds cover only the inner
        // call.
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __resultValue = __item0.ResolvedImplicitly(readAccess, conflict);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __resultValue, __stopwatch.ElapsedMilliseconds);
            return __resultValue;
        }
        catch (Exception __exception)
        {
            // No timing is logged on failure, and the bare throw keeps the original stack trace.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }
}
