/*
 * Wraps a handler object for ChangeColorCommand so every TryHandle call is logged and timed. The
 * constructor casts the supplied object to the untyped and the typed handler interface and keeps a
 * logger. TryHandle logs the input at debug level, forwards the call to the typed view, then logs
 * the result with the elapsed milliseconds; if the call throws, it logs a warning and rethrows.
 */
namespace Eldeza.Editor.Basic.Reactors
{
    namespace PropertyChanging
    {
        [global::System.Diagnostics.DebuggerStepThroughAttribute]
        [Eldeza.Interceptors.InterceptorProxyClass]
        internal sealed class CallLoggerForConcurrentChangeColorCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.Editor.Basic.Events.PropertyChanging.ChangeColorCommandResult, global::Eldeza.Editor.Basic.Events.PropertyChanging.ChangeColorCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
        {
            internal CallLoggerForConcurrentChangeColorCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
            {
                // Both checks run before any field is set, so a null handler or logger fails at
                // construction rather than on the first call.
                global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
                global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

                _logger = logger;
                // Both casts apply to the same object, so it must implement both interfaces; if it
                // lacks either, the constructor throws InvalidCastException.
                __item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
                __item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.Editor.Basic.Events.PropertyChanging.ChangeColorCommandResult, global::Eldeza.Editor.Basic.Events.PropertyChanging.ChangeColorCommand>)__value;
            }

            private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
            private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.Editor.Basic.Events.PropertyChanging.ChangeColorCommandResult, global::Eldeza.Editor.Basic.Events.PropertyChanging.ChangeColorCommand> __item1;
            private readonly global::Prisarix.Common.Logging.ILogger _logger;

            public bool TryHandle(global::Eldeza.Editor.Basic.Events.PropertyChanging.ChangeColorCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.Editor.Basic.Events.PropertyChanging.ChangeColorCommandResult output)

            {
                const string __methodName = "Eldeza.Editor.Basic.Reactors.PropertyChanging.ConcurrentChangeColorCommandHandler.TryHandle";

                var __argumentsBuilder = new global::System.Text.StringBuilder();
                // The interpolation calls the input's ToString before Debug is invoked, whatever
                // level the logger keeps; a null input appears as empty text.
                __argumentsBuilder.Append(@$"global::Eldeza.Editor.Basic.Events.PropertyChanging.ChangeColorCommand input = {input} ");
                _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                // The stopwatch starts after the entry log, so the reported time covers only the
                // inner call.
                var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = __item1.TryHandle(input, out output);
                    __stopWatch.Stop();
                    _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch(global::System.Exception __exception)
                {
                    // On an exception no elapsed time is logged; the bare throw rethrows the same
                    // exception with its stack trace, so callers see exactly what the inner
                    // handler threw.
                    _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
