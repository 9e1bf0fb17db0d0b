/*
 * Sits in front of a view create-restore conflict data provider and records every GetData call:
 * what was passed in, and either what came back with how many milliseconds the forwarded call
 * took, or the exception it threw. The wrapper never changes the arguments, the result or the
 * exception. It only writes debug entries on the normal path and a warning entry before rethrowing
 * on failure.
 */
using System.Diagnostics;
using System.Text;

using Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;

using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

using Exception=System.Exception;

namespace Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.View;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentViewLocalVsOtherFamilyCreateRestoreConflictDataProvider :
    IConcurrentSpecificMergeConflictDataProvider<ViewLocalVsOtherFamilyCreateRestoreConflict, ViewLocalVsOtherFamilyCreateRestoreConflictData>
{
    private readonly IConcurrentSpecificMergeConflictDataProvider _item0;
    private readonly IConcurrentSpecificMergeConflictDataProvider<ViewLocalVsOtherFamilyCreateRestoreConflict, ViewLocalVsOtherFamilyCreateRestoreConflictData> _item1;
    private readonly ILogger _logger;

    /// <summary>
    /// Construction fails on a null target or logger, and on a target that cannot be cast to both
    /// provider interfaces.
    /// </summary>
    internal CallLoggerForConcurrentViewLocalVsOtherFamilyCreateRestoreConflictDataProvider(
        object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        _item0 = (IConcurrentSpecificMergeConflictDataProvider)
            __value;
        _item1 =
            (IConcurrentSpecificMergeConflictDataProvider<ViewLocalVsOtherFamilyCreateRestoreConflict, ViewLocalVsOtherFamilyCreateRestoreConflictData>)
                __value;
    }
    
    public ViewLocalVsOtherFamilyCreateRestoreConflictData
        GetData(IMergeRepositoryReadAccess readAccess, ViewLocalVsOtherFamilyCreateRestoreConflict conflict)
    {
        // This constant names the wrapped provider's GetData, so log entries carry that name
        // rather than the wrapper's.
        const string methodName = @"Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.View.ConcurrentViewLocalVsOtherFamilyCreateRestoreConflictDataProvider.GetData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View.ViewLocalVsOtherFamilyCreateRestoreConflict conflict = {conflict} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            methodName,
            arguments.ToString());

        // Timing begins only after the entry log is written, so it measures the forwarded call
        // alone.
        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = this._item1.GetData(readAccess, conflict);

            stopwatch.Stop();

            _logger.Debug(
                "{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName,
                result,
                stopwatch.ElapsedMilliseconds);

            return result;
        }
        catch(Exception exception)
        {
            // On failure no elapsed time is logged, as the stopwatch is never read on this path.
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                methodName,
                exception);

            // The bare throw passes the original exception and stack trace up to the caller.
            throw;
        }
    }
}
