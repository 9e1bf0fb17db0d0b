/*
 * Puts a logging proxy around a handler object for ClearInstanceValueCommand, whose result type is
 * EmptyOutput. The constructor views one object through both the untyped and the typed handler
 * interface. TryHandle writes a debug entry with the input, times the typed handler's TryHandle,
 * logs its boolean result and milliseconds, and passes the out value back unchanged; an exception
 * is logged as a warning and rethrown.
 */
namespace Eldeza.Editor.Basic.Reactors
{
    namespace PropertyChanging
    {
        [global::System.Diagnostics.DebuggerStepThroughAttribute]
        [Eldeza.Interceptors.InterceptorProxyClass]
        internal sealed class CallLoggerForConcurrentClearInstanceValueCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.ClearInstanceValueCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
        {
            internal CallLoggerForConcurrentClearInstanceValueCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
            {
                // A null argument is rejected here, before any field is assigned.
                global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
                global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

                _logger = logger;
                __item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
                // This cast throws InvalidCastException unless the object handles
                // ClearInstanceValueCommand with EmptyOutput, so a mismatched object is caught at
                // construction.
                __item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.ClearInstanceValueCommand>)__value;
            }

            private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
            private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.ClearInstanceValueCommand> __item1;
            private readonly global::Prisarix.Common.Logging.ILogger _logger;

            public bool TryHandle(global::Eldeza.Editor.Basic.Events.PropertyChanging.ClearInstanceValueCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.EmptyOutput output)

            {
                const string __methodName = "Eldeza.Editor.Basic.Reactors.PropertyChanging.ConcurrentClearInstanceValueCommandHandler.TryHandle";

                var __argumentsBuilder = new global::System.Text.StringBuilder();
                // The input is turned into text by its ToString before Debug runs, even when debug
                // output is off; a null input shows as empty text.
                __argumentsBuilder.Append(@$"global::Eldeza.Editor.Basic.Events.PropertyChanging.ClearInstanceValueCommand input = {input} ");
                _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The out value comes straight from the inner handler; by the
                    // MaybeNullWhen(false) contract it may be null when false is returned.
                    var __result = __item1.TryHandle(input, out output);
                    __stopWatch.Stop();
                    _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch(global::System.Exception __exception)
                {
                    // The warning carries the exception object, and the bare throw keeps the
                    // original stack trace for the caller.
                    _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
