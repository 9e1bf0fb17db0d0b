/*
 * Logging proxy for the concurrent handler that inserts a product instance. Each TryHandle call is
 * forwarded unchanged to the wrapped handler. The command is logged at Debug before the call, and
 * the result and elapsed milliseconds at Debug afterward. An exception is logged at Warning and
 * rethrown. The wrapped handler arrives as an object and is cast in the constructor to the untyped
 * and typed handler interfaces.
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
    internal sealed class CallLoggerForConcurrentInsertProductInstanceCommandHandler
        : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertProductInstanceCommand>
    {
        private readonly IConcurrentRepositoryCommandHandler _untypedHandler;
        private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertProductInstanceCommand> _concurrentInsertProductInstanceCommandHandler;
        private readonly ILogger _logger;

        /// <summary>
        /// Null arguments throw through the guards before any cast is tried.
        /// </summary>
        internal CallLoggerForConcurrentInsertProductInstanceCommandHandler(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            // A wrong object type throws InvalidCastException here, not on the first call.
            _untypedHandler = (IConcurrentRepositoryCommandHandler)__value;
            _concurrentInsertProductInstanceCommandHandler =
                (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<ProductInstanceId>, InsertProductInstanceCommand>)__value;
        }

        public bool TryHandle(
            InsertProductInstanceCommand input,
            [MaybeNullWhen(false)] out IFallibleCommandOutput<ProductInstanceId> output
        )
        {
            // Names the wrapped handler, so log lines point at the real class rather than this
            // proxy.
            string methodName = "Eldeza.Editor.Basic.Reactors.InsertProductInstance.ConcurrentInsertProductInstanceCommandHandler.TryHandle";

            StringBuilder argumentsBuilder = new StringBuilder();

            // The command text comes from its ToString, and the trailing space separates it from
            // any further arguments.
            argumentsBuilder.Append($"Eldeza.Editor.Basic.Events.InsertProductInstance.InsertProductInstanceCommand input = {input} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());

            // Covers only the delegated call, because the entry log has already been written.
            var __time = System.Diagnostics.Stopwatch.StartNew();

            try
            {
                // The inner handler sets the output, and this proxy passes it through untouched.
                var result = _concurrentInsertProductInstanceCommandHandler.TryHandle(
                    input,
                    out output
                );

                __time.Stop();

                // Written only on a normal return. The output, including any instance id, is not
                // logged.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    result,
                    __time.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                // The exception is logged at Warning and rethrown with its stack trace intact.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);

                throw;
            }
        }
    }
}
