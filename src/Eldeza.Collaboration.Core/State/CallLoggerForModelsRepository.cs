/*
 * Logging proxy around IModelsRepository. It wraps both ApplyOperation and the RepositoryState
 * getter in the same pattern: a debug entry, a timed delegation to the inner repository, a debug
 * exit with the result and elapsed milliseconds, and on failure a warning with the exception,
 * which is then rethrown. It keeps no state of its own besides the inner repository and the
 * logger.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Core.Result;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
#nullable enable
namespace Eldeza.Collaboration.Core.State
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForModelsRepository : IModelsRepository
    {
        private readonly IModelsRepository _inner;
        private readonly ILogger _logger;

        internal CallLoggerForModelsRepository(IModelsRepository inner, ILogger logger)
        {
            ThrowIf.Argument.IsNull(inner, nameof(inner));
            ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _inner = inner;
        }

        public OperationResult ApplyOperation(Operation operation)
        {
            var methodName = "Eldeza.Collaboration.Core.State.ModelsRepository.ApplyOperation";
            var arguments = new StringBuilder();
            // The operation's ToString supplies the text, for example
            // "AddReferenceIdToCollectionOperation, Collection: (owner:field), Id: referenced".
            arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Whatever the inner repository returns is passed back as is, whether or not the
                // result has an effect.
                var result = _inner.ApplyOperation(operation);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
        }

        /// <summary>
        /// The property getter is logged in the same way as a method call.
        /// </summary>
        public IRepositoryState RepositoryState
        {
            get
            {
                // The logged name uses the getter's accessor name, so log searches must use that
                // form.
                var methodName = "Eldeza.Collaboration.Core.State.ModelsRepository.get_RepositoryState";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // The state object is returned as the inner repository gives it, without
                    // wrapping.
                    var result = _inner.RepositoryState;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
