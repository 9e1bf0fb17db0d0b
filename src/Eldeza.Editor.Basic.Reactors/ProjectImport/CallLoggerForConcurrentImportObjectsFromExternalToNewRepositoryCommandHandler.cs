/*
 * Wraps the handler that imports objects from an external repository into a new one with call
 * logging. The constructor casts the supplied object to the non-generic and generic handler
 * interfaces, and TryHandle forwards to the generic one. It writes a debug entry before the call,
 * a debug entry with the result and elapsed milliseconds after it, and a warning entry when the
 * call throws.
 */
namespace Eldeza.Editor.Basic.Reactors.ProjectImport;

[Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentImportObjectsFromExternalToNewRepositoryCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Basic.Events.ProjectImport.ImportObjectsFromExternalToNewRepositoryCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
{
    internal CallLoggerForConcurrentImportObjectsFromExternalToNewRepositoryCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        Guard.ThrowIf.Argument
            .IsNull(__value);
        Guard.ThrowIf.Argument
            .IsNull(logger);
        _logger = logger;
        // A wrong object type makes either cast throw InvalidCastException here, during
        // construction.
        this.__item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
        this.__item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Basic.Events.ProjectImport.ImportObjectsFromExternalToNewRepositoryCommand>)__value;
    }

    public bool TryHandle(global::Eldeza.Editor.Basic.Events.ProjectImport.ImportObjectsFromExternalToNewRepositoryCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput> output)
    {
        // write debug log with method name
        const string MethodNameToConcurrentImportObjectsFromExternalToNewRepositoryCommandHandlerTryHandle = "Eldeza.Editor.Basic.Reactors.ProjectImport.ConcurrentImportObjectsFromExternalToNewRepositoryCommandHandler.TryHandle";
        // The logged method name is that of the wrapped handler, not of this proxy, so the entries
        // name the inner handler's TryHandle.
        var __builder_Arguments = new global::System.Text.StringBuilder();
        // String interpolation uses the command's ToString and turns a null input into empty text;
        // the proxy itself does not reject null.
        __builder_Arguments.Append($"Eldeza.Editor.Basic.Events.ProjectImport.ImportObjectsFromExternalToNewRepositoryCommand input = {@input} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", MethodNameToConcurrentImportObjectsFromExternalToNewRepositoryCommandHandlerTryHandle, __builder_Arguments.ToString());
        // Timing starts only after the call entry is logged, so formatting and logging costs are
        // excluded from the reported time.
        var __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = this.__item1.TryHandle(@input, out output);
            __stopwatch.Stop();
            // write debug log with elapsed time in milliseconds
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodNameToConcurrentImportObjectsFromExternalToNewRepositoryCommandHandlerTryHandle, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (global::System.Exception __exception)
        {
            // The exception is passed to the warning as a structured property, and the bare throw
            // rethrows it with its stack trace intact.
            _logger.Warning(@"{MethodName} throws {@Exception}", MethodNameToConcurrentImportObjectsFromExternalToNewRepositoryCommandHandlerTryHandle, __exception);
            throw;
        }
    }

    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;

    private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.IFallibleCommandOutput<global::Eldeza.RepositoryCommands.Base.EmptyOutput>, global::Eldeza.Editor.Basic.Events.ProjectImport.ImportObjectsFromExternalToNewRepositoryCommand> __item1;

    private readonly global::Prisarix.Common.Logging.ILogger _logger;
}
