/*
 * Adds call logging around a concurrent object-grip-move command handler without changing its
 * behaviour. Before delegating, it writes the command at Debug. After a normal return, it writes
 * the result and the time taken in milliseconds. If the inner handler throws, the exception is
 * logged at Warning and rethrown unchanged. The constructor takes the handler as an untyped object
 * and casts it to the interfaces it needs.
 */
using Eldeza.Editor.Basic.Events.Griping;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.Editor.Basic.Reactors.Griping
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentObjectGripMoveCommandHandler
        : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, GripObjectMoveCommand>
    {
        private readonly IConcurrentRepositoryCommandHandler _untypedHandler;
        private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, GripObjectMoveCommand> _concurrentObjectGripMoveCommandHandler;
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments are required, and a null throws through the guard before any field is
        /// set.
        /// </summary>
        internal CallLoggerForConcurrentObjectGripMoveCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            // If the object does not implement either interface, the cast throws at construction.
            _untypedHandler = (IConcurrentRepositoryCommandHandler)__value;
            _concurrentObjectGripMoveCommandHandler =
                (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, GripObjectMoveCommand>)__value;
        }

        public bool TryHandle(
            GripObjectMoveCommand input,
            [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output
        )
        {
            // This names the wrapped class's method, so the log reads as if the handler itself
            // logged the call.
            string methodName = "Eldeza.Editor.Basic.Reactors.Griping.ConcurrentObjectGripMoveCommandHandler.TryHandle";

            StringBuilder argumentsBuilder = new StringBuilder();

            // The move command appears in the log as its ToString result.
            argumentsBuilder.Append($"Eldeza.Editor.Basic.Events.Griping.GripObjectMoveCommand input = {input} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

            // The stopwatch starts after the entry log, so the entry write is not counted in the
            // reported time.
            var __time = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The out value is assigned directly by the inner handler, so this wrapper never
                // alters or checks it.
                var result = _concurrentObjectGripMoveCommandHandler.TryHandle(
                    input,
                    out output
                );

                __time.Stop();

                // Logged only when the inner call returns. A false result is logged the same way
                // as true.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    result,
                    __time.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                // The exception is logged as a structured object, then rethrown with throw so that
                // its stack trace is kept.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }
        }
    }
}
