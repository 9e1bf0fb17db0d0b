/*
 * Logging proxy for the concurrent handler that inserts a graphical layout instance. It implements
 * the same typed handler interface and forwards each TryHandle call to the wrapped handler. It
 * records the command before the call, then records either the boolean result with the elapsed
 * milliseconds or the thrown exception. Results, outputs and exceptions reach the caller exactly
 * as the inner handler produced them. The handler is supplied as an untyped object and cast in the
 * constructor.
 */
using Eldeza.Interceptors;
using Eldeza.Editor.Basic.Events.InsertProductInstance;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Eldeza.Editor.Basic.Reactors.InsertProductInstance
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentInsertGraphicalLayoutInstanceCommandHandler
        : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertGraphicalLayoutInstanceCommand>
    {
        private readonly IConcurrentRepositoryCommandHandler _untypedHandler;
        private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertGraphicalLayoutInstanceCommand> _concurrentInsertGraphicalLayoutInstanceCommandHandler;
        private readonly ILogger _logger;

        /// <summary>
        /// Takes the handler as object, so its type is only checked by the casts below.
        /// </summary>
        internal CallLoggerForConcurrentInsertGraphicalLayoutInstanceCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            // Each cast throws InvalidCastException when the object lacks that interface, so a
            // misconfigured proxy fails on creation.
            _untypedHandler = (IConcurrentRepositoryCommandHandler)__value;
            _concurrentInsertGraphicalLayoutInstanceCommandHandler =
                (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertGraphicalLayoutInstanceCommand>)__value;
        }

        public bool TryHandle(
            InsertGraphicalLayoutInstanceCommand input,
            [MaybeNullWhen(false)] out IFallibleCommandOutput<ProductInstanceId> output
        )
        {
            // Hard-coded to the wrapped handler's method, so renaming that class leaves this log
            // name stale.
            string methodName = "Eldeza.Editor.Basic.Reactors.InsertProductInstance.ConcurrentInsertGraphicalLayoutInstanceCommandHandler.TryHandle";

            StringBuilder argumentsBuilder = new StringBuilder();

            // The command is interpolated, so its ToString decides what appears in the log.
            argumentsBuilder.Append($"Eldeza.Editor.Basic.Events.InsertProductInstance.InsertGraphicalLayoutInstanceCommand input = {input} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

            // Timing begins just before delegation, which leaves the entry log out of the
            // measurement.
            var __time = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The output, which carries the inserted instance id on success, is filled only by
                // the inner handler.
                var result = _concurrentInsertGraphicalLayoutInstanceCommandHandler.TryHandle(
                    input,
                    out output
                );

                __time.Stop();

                // The log shows the boolean but not the instance id in the output.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    result,
                    __time.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                // Logged at Warning with structured exception capture, then rethrown so callers
                // see the same exception.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }
        }
    }
}
