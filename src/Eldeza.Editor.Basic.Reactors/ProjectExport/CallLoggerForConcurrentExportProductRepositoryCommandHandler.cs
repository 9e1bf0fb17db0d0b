/*
 * Logging proxy around the export product handler. It receives the real handler as an object and
 * keeps it under both the generic and non-generic handler interfaces. On each TryHandle call it
 * logs the input at debug level, times the delegated call and logs the result with its duration.
 * If the call throws, it logs the exception as a warning and rethrows it.
 */
namespace Eldeza.Editor.Basic.Reactors.ProjectExport;

[Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentExportProductRepositoryCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Basic.Events.ProjectExport.ExportProductRepositoryCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
    internal CallLoggerForConcurrentExportProductRepositoryCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument
            .IsNull(__value);
        Guard.ThrowIf.Argument
            .IsNull(logger);
        _logger = logger;
        // Both casts throw InvalidCastException when the wrapped object lacks either interface, so
        // a mismatched object fails at construction rather than on the first call.
        this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
        this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Basic.Events.ProjectExport.ExportProductRepositoryCommand>)__value;
    }

    public bool TryHandle(global::Eldeza.Editor.Basic.Events.ProjectExport.ExportProductRepositoryCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput> output)
    {
        // write debug log with method name
        const string MethodNameToConcurrentExportProductRepositoryCommandHandlerTryHandle = "Eldeza.Editor.Basic.Reactors.ProjectExport.ConcurrentExportProductRepositoryCommandHandler.TryHandle";
        var __builder_Arguments = new global::System.Text.StringBuilder();
        // The input is formatted with its ToString, and a null input prints as empty text.
        // Rejecting null is left to the wrapped handler.
        __builder_Arguments.Append($"Eldeza.Editor.Basic.Events.ProjectExport.ExportProductRepositoryCommand input = {@input} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", MethodNameToConcurrentExportProductRepositoryCommandHandlerTryHandle, __builder_Arguments.ToString());
        // The stopwatch starts after the argument text is built and logged, so the reported
        // milliseconds cover only the wrapped handler's call.
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Only the wrapped handler assigns output, so the proxy hands it back unchanged.
            var __result = this.__item1.TryHandle(@input, out output);
            __stopwatch.Stop();
            // write debug log with elapsed time in milliseconds
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodNameToConcurrentExportProductRepositoryCommandHandlerTryHandle, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", MethodNameToConcurrentExportProductRepositoryCommandHandlerTryHandle, __exception);
            // A bare throw keeps the original stack trace. The exception is logged but never
            // swallowed, and no return entry is written for it.
            throw;
        }
    }

    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;

    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Basic.Events.ProjectExport.ExportProductRepositoryCommand> __item1;

    private readonly global::Prisarix.Common.Logging.ILogger _logger;
}
