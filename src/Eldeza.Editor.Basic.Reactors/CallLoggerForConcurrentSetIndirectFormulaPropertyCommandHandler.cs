/*
 * Surrounds a handler object for SetIndirectFormulaPropertyCommand with call logging and timing.
 * The constructor validates its arguments and keeps the object as both the untyped and the typed
 * handler interface, plus the logger. On each TryHandle the input is logged at debug level, the
 * typed handler is called under a stopwatch, and its boolean result is logged with the elapsed
 * milliseconds and returned with the out value; exceptions are logged as warnings and rethrown.
 */
namespace Eldeza.Editor.Basic.Reactors
{
    namespace PropertyChanging
    {
        [global::System.Diagnostics.DebuggerStepThroughAttribute]
        [Eldeza.Interceptors.InterceptorProxyClass]
        internal sealed class CallLoggerForConcurrentSetIndirectFormulaPropertyCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.SetIndirectFormulaPropertyCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
        {
            internal CallLoggerForConcurrentSetIndirectFormulaPropertyCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
            {
                // Validation comes first, so the casts never see a null value and no field is left
                // half set.
                global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
                global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

                _logger = logger;
                __item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
                // Constructing with an object that does not implement this typed interface throws
                // InvalidCastException here, not later on a call.
                __item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.SetIndirectFormulaPropertyCommand>)__value;
            }

            private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
            private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.SetIndirectFormulaPropertyCommand> __item1;
            private readonly global::Prisarix.Common.Logging.ILogger _logger;

            public bool TryHandle(global::Eldeza.Editor.Basic.Events.PropertyChanging.SetIndirectFormulaPropertyCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.EmptyOutput output)

            {
                const string __methodName = "Eldeza.Editor.Basic.Reactors.PropertyChanging.ConcurrentSetIndirectFormulaPropertyCommandHandler.TryHandle";

                var __argumentsBuilder = new global::System.Text.StringBuilder();
                // The input is converted to text through ToString before the logger checks its
                // level; null gives empty text.
                __argumentsBuilder.Append(@$"global::Eldeza.Editor.Basic.Events.PropertyChanging.SetIndirectFormulaPropertyCommand input = {input} ");
                _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                // The stopwatch covers only the wrapped call, not the building of the log text
                // above.
                var __stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Both the boolean and the out value come directly from the inner handler; by
                    // the MaybeNullWhen(false) contract output may be null on false.
                    var __result = __item1.TryHandle(input, out output);
                    __stopWatch.Stop();
                    _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopWatch.ElapsedMilliseconds);
                    return __result;
                }
                catch(global::System.Exception __exception)
                {
                    // The warning holds the exception object, and the bare throw lets it reach the
                    // caller unchanged with its stack trace.
                    _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
