/*
 * Logs and times every call to a handler object for SetDependentPropertyCommand. The constructor
 * checks its two arguments and stores the object both as the untyped and as the typed handler
 * interface, alongside the logger. TryHandle logs its input, calls the typed handler, logs the
 * boolean result with the time taken and returns it together with the handler's out value; on an
 * exception it logs a warning and rethrows the exception unchanged.
 */
namespace Eldeza.Editor.Basic.Reactors
{
    namespace PropertyChanging
    {
        [global::System.Diagnostics.DebuggerStepThroughAttribute]
        [Eldeza.Interceptors.InterceptorProxyClass]
        internal sealed class CallLoggerForConcurrentSetDependentPropertyCommandHandler : global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.SetDependentPropertyCommand>, global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler
        {
            internal CallLoggerForConcurrentSetDependentPropertyCommandHandler(object __value, global::Prisarix.Common.Logging.ILogger logger)
            {
                // The guards run first so that a null value never reaches the casts below.
                global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
                global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

                _logger = logger;
                // Each cast throws InvalidCastException if the object lacks that interface, so
                // both must be implemented by the wrapped handler.
                __item0 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler)__value;
                __item1 = (global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.SetDependentPropertyCommand>)__value;
            }

            private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler __item0;
            private readonly global::Eldeza.RepositoryCommands.Handlers.Base.IConcurrentRepositoryCommandHandler<global::Eldeza.RepositoryCommands.Base.EmptyOutput, global::Eldeza.Editor.Basic.Events.PropertyChanging.SetDependentPropertyCommand> __item1;
            private readonly global::Prisarix.Common.Logging.ILogger _logger;

            public bool TryHandle(global::Eldeza.Editor.Basic.Events.PropertyChanging.SetDependentPropertyCommand input, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.RepositoryCommands.Base.EmptyOutput output)

            {
                const string __methodName = "Eldeza.Editor.Basic.Reactors.PropertyChanging.ConcurrentSetDependentPropertyCommandHandler.TryHandle";

                var __argumentsBuilder = new global::System.Text.StringBuilder();
                // Formatting happens eagerly through the input's ToString, before the logger
                // decides whether to write the entry; null shows as empty text.
                __argumentsBuilder.Append(@$"global::Eldeza.Editor.Basic.Events.PropertyChanging.SetDependentPropertyCommand input = {input} ");
                _logger.Debug(@"{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
                // Timing starts only after the entry log, so the milliseconds measure just the
                // wrapped TryHandle.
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
                    // The bare throw preserves the original stack trace; the stopwatch is left
                    // running and its time is never logged on this path.
                    _logger.Warning(@"{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
