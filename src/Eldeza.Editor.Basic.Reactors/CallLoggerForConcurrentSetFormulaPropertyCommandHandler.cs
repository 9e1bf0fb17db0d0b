/*
 * Intercepts calls to a handler object for SetFormulaPropertyCommand and records them in the log.
 * The constructor holds the object through both the untyped and the typed handler interface
 * together with the logger. TryHandle logs the input, runs the typed handler's TryHandle under a
 * stopwatch, logs the returned boolean and elapsed milliseconds and returns both result and out
 * value as the handler produced them; a thrown exception is logged as a warning and rethrown.
 */
namespace Eldeza.Editor.Basic.Reactors
{
    namespace PropertyChanging
    {
        [global::System.Diagnostics.DebuggerStepThroughAttribute]
        [Eldeza.Interceptors.InterceptorProxyClass]
        internal sealed class CallLoggerForConcurrentSetFormulaPropertyCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.SetFormulaPropertyCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
        {
            internal CallLoggerForConcurrentSetFormulaPropertyCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
            {
                // Null arguments fail here, before the casts and field assignments.
                global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
                global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

                _logger = logger;
                __item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
                // An object that does not handle SetFormulaPropertyCommand with EmptyOutput makes
                // this cast throw InvalidCastException during construction.
                __item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.SetFormulaPropertyCommand>)__value;
            }

            private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
            private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.SetFormulaPropertyCommand> __item1;
            private readonly global::Prisarix.Common.Logging.ILogger _logger;

            public bool TryHandle(global::Eldeza.Editor.Basic.Events.PropertyChanging.SetFormulaPropertyCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.EmptyOutput output)

            {
                const string __methodName = "Eldeza.Editor.Basic.Reactors.PropertyChanging.ConcurrentSetFormulaPropertyCommandHandler.TryHandle";

                var __argumentsBuilder = new global::System.Text.StringBuilder();
                // The input's ToString runs here on every call, even when debug logging is off; a
                // null input leaves the value text empty.
                __argumentsBuilder.Append(@$"global::Eldeza.Editor.Basic.Events.PropertyChanging.SetFormulaPropertyCommand input = {input} ");
                _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Output is assigned only by the inner handler; by the MaybeNullWhen(false)
                    // contract it may be null when the result is false.
                    var __result = __item1.TryHandle(input, out output);
                    __stopWatch.Stop();
                    _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch(global::System.Exception __exception)
                {
                    // The exception is logged and rethrown with its original stack trace; no
                    // timing is reported for a failed call.
                    _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
