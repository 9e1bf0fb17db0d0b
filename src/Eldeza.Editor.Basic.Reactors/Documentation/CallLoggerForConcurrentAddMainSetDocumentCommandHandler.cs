/*
 * Decorates a handler of AddMainSetDocumentCommand with call logging and timing. TryHandle logs
 * the command at debug level, delegates, and logs the result with the milliseconds spent in the
 * wrapped call; if that call throws, a warning carries the exception and the same exception
 * propagates. The constructor takes an untyped object and casts it to the typed and untyped
 * handler interfaces this wrapper also implements.
 */
#region Using directives

using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentAddMainSetDocumentCommandHandler : IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddMainSetDocumentCommand>, IConcurrentRepositoryCommandHandler
    {
        #region Fields

        private readonly IConcurrentRepositoryCommandHandler _untypedHandler;
        private readonly IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddMainSetDocumentCommand> _handler;
        private readonly ILogger _logger;

        #endregion

        #region Constructors

        /// <summary>
        /// Without the null checks a null handler would pass both casts and fail only on the first
        /// TryHandle call.
        /// </summary>
        internal CallLoggerForConcurrentAddMainSetDocumentCommandHandler(object handler, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(handler, nameof(handler));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            _untypedHandler = (IConcurrentRepositoryCommandHandler)handler;
            _handler = (IConcurrentRepositoryCommandHandler<IFallibleCommandOutput<EmptyOutput>, AddMainSetDocumentCommand>)handler;
        }

        #endregion

        #region Methods

        public bool TryHandle(AddMainSetDocumentCommand input, [MaybeNullWhen(false)] out IFallibleCommandOutput<EmptyOutput> output)
        {
            var methodName = "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentAddMainSetDocumentCommandHandler.TryHandle";
            var arguments = $"Eldeza.Editor.Basic.Events.Documentation.AddMainSetDocumentCommand input = {input} ";
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);

            // The stopwatch starts after the entry log line, so the logged time covers only the
            // wrapped call.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = _handler.TryHandle(input, out output);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // The elapsed time is not logged on this path; throw; keeps the original exception
                // and its stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        #endregion
    }
}
