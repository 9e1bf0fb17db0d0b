/*
 * Logs and times each call to the handler that lists custom options from an imported project,
 * forwarding the GetCustomOptionsFromProjectCommand and the out list without changing them. The
 * constructor fixes the wrapped object and the logger. TryHandle then runs the same three steps on
 * each call: log the input, delegate while timing, and log either the result or the exception
 * before rethrowing it.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.ProjectImport;

/// <summary>
/// Logs calls of the wrapped <see cref="GetCustomOptionsFromProjectCommand"/> handler.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentGetCustomOptionsFromImportedProjectCommandHandler :
    IConcurrentRepositoryCommandHandler<ConstantList<ImportedRepositoryObjectDescription>, GetCustomOptionsFromProjectCommand>,
    IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<ConstantList<ImportedRepositoryObjectDescription>, GetCustomOptionsFromProjectCommand> __item1;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentGetCustomOptionsFromImportedProjectCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<ConstantList<ImportedRepositoryObjectDescription>, GetCustomOptionsFromProjectCommand>)__value;
    }

    public bool TryHandle(GetCustomOptionsFromProjectCommand input,
        [MaybeNullWhen(false)] out ConstantList<ImportedRepositoryObjectDescription> output)
    {
        var methodName = "Eldeza.Editor.Basic.Reactors.ProjectImport.ConcurrentGetCustomOptionsFromImportedProjectCommandHandler.TryHandle";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Editor.Basic.Events.ProjectImport.GetCustomOptionsFromProjectCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        // The stopwatch starts after the entry log, so building and writing that entry is not
        // counted. It is stopped before the return log for the same reason, and on the exception
        // path it is never read.
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item1.TryHandle(input, out output);
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number of milliseconds, so a call lasting 0.7 ms logs
            // 0 and one lasting 12.9 ms logs 12.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
}
