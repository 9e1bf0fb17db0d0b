/*
 * Decorates the handler that imports chosen components into the project, adding call logging and
 * timing around its TryHandle while leaving input, output and exceptions as they are. The output
 * carries only an EmptyOutput payload inside a fallible wrapper, so the logged boolean is the only
 * outcome recorded here. The class is public but its constructor is internal, so outside code can
 * refer to the type but cannot construct it.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.ProjectImport;

/// <summary>
/// Logs calls of the wrapped <see cref="ImportComponentsToProjectCommand"/> handler.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
public sealed class CallLoggerForConcurrentImportComponentsToProjectCommandHandler :
    IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, ImportComponentsToProjectCommand>,
    IConcurrentRepositoryCommandHandler
{
    private readonly IConcurrentRepositoryCommandHandler __item0;
    private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, ImportComponentsToProjectCommand> __item1;
    private readonly ILogger _logger;

    internal CallLoggerForConcurrentImportComponentsToProjectCommandHandler(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        __item0 = (IConcurrentRepositoryCommandHandler)__value;
        __item1 = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, ImportComponentsToProjectCommand>)__value;
    }

    public bool TryHandle(ImportComponentsToProjectCommand input,
        [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
    {
        var methodName = "Eldeza.Editor.Basic.Reactors.ProjectImport.ConcurrentImportComponentsToProjectCommandHandler.TryHandle";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.Editor.Basic.Events.ProjectImport.ImportComponentsToProjectCommand input = {input} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The result is captured before logging, so the return entry and the returned value
            // are the same boolean. The output is assigned directly by the wrapped call.
            var result = __item1.TryHandle(input, out output);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace, so the warning adds a log entry without
            // changing what the caller catches.
            throw;
        }
    }
}
