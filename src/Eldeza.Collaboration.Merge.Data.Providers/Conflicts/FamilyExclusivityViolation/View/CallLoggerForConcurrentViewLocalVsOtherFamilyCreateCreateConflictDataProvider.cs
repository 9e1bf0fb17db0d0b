/*
 * Logs and times each GetData call for view create-create family conflict data while passing it
 * straight on to the provider it wraps. Arguments go to the debug log before the call, and the
 * returned data with elapsed milliseconds after it. An exception goes to the warning log before
 * being rethrown, so results and failures reach the caller as the wrapped provider produced them.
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

/// <summary>
/// Marked to be skipped by the debugger when stepping, and tagged as an interceptor proxy class.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentViewLocalVsOtherFamilyCreateCreateConflictDataProvider :
    IConcurrentSpecificMergeConflictDataProvider<ViewLocalVsOtherFamilyCreateCreateConflict, ViewLocalVsOtherFamilyCreateCreateConflictData>
{
    private readonly IConcurrentSpecificMergeConflictDataProvider _item0;
    private readonly IConcurrentSpecificMergeConflictDataProvider<ViewLocalVsOtherFamilyCreateCreateConflict, ViewLocalVsOtherFamilyCreateCreateConflictData> _item1;
    private readonly ILogger _logger;

    /// <summary>
    /// The wrapped object comes in untyped. After the null checks it is cast to both provider
    /// interfaces, and an object lacking either interface fails here with InvalidCastException.
    /// </summary>
    internal CallLoggerForConcurrentViewLocalVsOtherFamilyCreateCreateConflictDataProvider(
        object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

        _logger = logger;
        _item0 = (IConcurrentSpecificMergeConflictDataProvider)
            __value;
        _item1 =
            (IConcurrentSpecificMergeConflictDataProvider<ViewLocalVsOtherFamilyCreateCreateConflict, ViewLocalVsOtherFamilyCreateCreateConflictData>)
                __value;
    }
    
    public ViewLocalVsOtherFamilyCreateCreateConflictData
        GetData(IMergeRepositoryReadAccess readAccess, ViewLocalVsOtherFamilyCreateCreateConflict conflict)
    {
        const string methodName = @"Eldeza.Collaboration.Merge.Data.Providers.Conflicts.FamilyExclusivityViolation.View.ConcurrentViewLocalVsOtherFamilyCreateCreateConflictDataProvider.GetData";
        // Each argument is rendered through string interpolation, so a null value shows as empty
        // text after its equals sign.
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.Connection.IMergeRepositoryReadAccess readAccess = {readAccess} ");
        arguments.Append($"Eldeza.Collaboration.Merge.Data.Conflicts.FamilyExclusivityViolation.View.ViewLocalVsOtherFamilyCreateCreateConflict conflict = {conflict} ");

        _logger.Debug(
            "{MethodName} is called {Arguments}",
            methodName,
            arguments.ToString());

        var stopwatch = Stopwatch.StartNew();

        try
        {
            var result = this._item1.GetData(readAccess, conflict);

            // Stopping before the result is logged keeps the logging itself out of the reported
            // time.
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
            _logger.Warning(
                "{MethodName} throws {@Exception}",
                methodName,
                exception);

            // Rethrown with a bare throw, so the stack trace stays that of the wrapped provider.
            throw;
        }
    }
}
