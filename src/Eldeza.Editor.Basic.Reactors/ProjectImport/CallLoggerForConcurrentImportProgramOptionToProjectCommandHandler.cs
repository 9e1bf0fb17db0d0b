/*
 * Call-logging proxy for the handler that imports a program option into the project. It keeps the
 * wrapped object under both handler interfaces and forwards TryHandle to the generic one. Around
 * the call it writes a debug entry for the input, then either a debug entry for the result and
 * elapsed time, or a warning for an exception that is then rethrown.
 */
namespace Eldeza.Editor.Basic.Reactors.ProjectImport;

[Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
public sealed class CallLoggerForConcurrentImportProgramOptionToProjectCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.ProjectImport.ImportProgramOptionToProjectCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
    internal CallLoggerForConcurrentImportProgramOptionToProjectCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument
            .IsNull(__value);
        Guard.ThrowIf.Argument
            .IsNull(logger);
        _logger = logger;
        // Casting to both interfaces up front means an object that lacks either one fails here
        // with InvalidCastException.
        this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
        this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.ProjectImport.ImportProgramOptionToProjectCommand>)__value;
    }

    public bool TryHandle(global::Eldeza.Editor.Basic.Events.ProjectImport.ImportProgramOptionToProjectCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.EmptyOutput output)
    {
        // write debug log with method name
        const string MethodNameToConcurrentImportProgramOptionToProjectCommandHandlerTryHandle = "Eldeza.Editor.Basic.Reactors.ProjectImport.ConcurrentImportProgramOptionToProjectCommandHandler.TryHandle";
        var __builder_Arguments = new global::System.Text.StringBuilder();
        // The command is formatted through its ToString, so what the log shows depends on that
        // method, and a null input prints as nothing.
        __builder_Arguments.Append($"Eldeza.Editor.Basic.Events.ProjectImport.ImportProgramOptionToProjectCommand input = {@input} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", MethodNameToConcurrentImportProgramOptionToProjectCommandHandlerTryHandle, __builder_Arguments.ToString());
        // The stopwatch measures only the forwarded call and is read in milliseconds.
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // EmptyOutput carries no data; the proxy returns whatever bool and output the wrapped
            // handler produced.
            var __result = this.__item1.TryHandle(@input, out output);
            __stopwatch.Stop();
            // write debug log with elapsed time in milliseconds
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodNameToConcurrentImportProgramOptionToProjectCommandHandlerTryHandle, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __exception)
        {
            // The exception is logged at warning level and then rethrown with a bare throw, so
            // callers see the same exception and stack trace as without the proxy.
            _logger.Warning(@"{MethodName} throws {@Exception}", MethodNameToConcurrentImportProgramOptionToProjectCommandHandlerTryHandle, __exception);
            throw;
        }
    }

    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;

    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.ProjectImport.ImportProgramOptionToProjectCommand> __item1;

    private readonly global::Prisarix.Common.Logging.ILogger _logger;
}
