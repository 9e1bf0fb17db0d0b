/*
 * Wraps a concurrent add-grip-point command handler so that each TryHandle call is logged. The
 * command is logged at Debug before the call, and the boolean result with the elapsed milliseconds
 * at Debug after it. Any exception is logged at Warning and then rethrown. The wrapped object
 * arrives untyped and is cast in the constructor, and the result and the output come straight from
 * the inner handler.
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
    internal sealed class CallLoggerForConcurrentAddGripPointCommandHandler
        : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddGripPointCommand>
    {
        private readonly IConcurrentRepositoryCommandHandler _untypedHandler;
        private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddGripPointCommand> _concurrentAddGripPointCommandHandler;
        private readonly ILogger _logger;

        /// <summary>
        /// Receives the object to wrap as a plain object and casts it to the handler interfaces
        /// here.
        /// </summary>
        internal CallLoggerForConcurrentAddGripPointCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            // Each cast throws InvalidCastException if the object does not implement that
            // interface, so a wrong object fails when the wrapper is built rather than on the
            // first call.
            _untypedHandler = (IConcurrentRepositoryCommandHandler)__value;
            _concurrentAddGripPointCommandHandler =
                (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddGripPointCommand>)__value;
        }

        public bool TryHandle(
            AddGripPointCommand input,
            [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output
        )
        {
            // The logged name is that of the wrapped handler class, not this wrapper, so log lines
            // point at the real handler.
            string methodName = "Eldeza.Editor.Basic.Reactors.Griping.ConcurrentAddGripPointCommandHandler.TryHandle";

            StringBuilder argumentsBuilder = new StringBuilder();

            // The command is rendered through its ToString by interpolation, and the trailing
            // space separates appended arguments.
            argumentsBuilder.Append($"Eldeza.Editor.Basic.Events.Griping.AddGripPointCommand input = {input} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

            // Timing starts after the entry log, so the elapsed time covers only the inner call.
            var __time = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                var result = _concurrentAddGripPointCommandHandler.TryHandle(
                    input,
                    out output
                );

                __time.Stop();

                // Only the boolean is logged, not the output object.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    result,
                    __time.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                // The failure path logs no elapsed time, and the bare throw keeps the original
                // stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }
        }
    }
}
