/*
 * Decorates a RemoveReferenceDocumentCommand handler with call logging and timing. The wrapped
 * object arrives as an Object and is cast to both handler interfaces; a null value or a logger of
 * null is rejected first. Each TryHandle call writes a debug entry with the input, delegates to
 * the wrapped handler, and writes a second debug entry with the result and duration. If the
 * wrapped call throws, it writes a warning with the exception and rethrows.
 */
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
namespace Eldeza.Editor.Basic.Reactors.Documentation
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this proxy's code rather than into it.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentRemoveReferenceDocumentCommandHandler : IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveReferenceDocumentCommand>, IConcurrentRepositoryCommandHandler
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveReferenceDocumentCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentRemoveReferenceDocumentCommandHandler(Object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            this._logger = logger;
            this.__item0 = (IConcurrentRepositoryCommandHandler)__value;
            this.__item1 = (IConcurrentRepositoryCommandHandler<EmptyOutput, RemoveReferenceDocumentCommand>)__value;
        }
        public bool TryHandle(RemoveReferenceDocumentCommand input, [MaybeNullWhen(false)] out EmptyOutput output)
        {
            const string __methodName__ = "Eldeza.Editor.Basic.Reactors.Documentation.ConcurrentRemoveReferenceDocumentCommandHandler.TryHandle";
            StringBuilder methodArgsAndResult = new StringBuilder();
            methodArgsAndResult.Append($"Eldeza.Editor.Basic.Events.Documentation.RemoveReferenceDocumentCommand input = {input} ");
            // The arguments text holds only the input; the EmptyOutput result is never logged,
            // only the boolean.
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName__, methodArgsAndResult.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The timed span covers just this delegated call, since the stopwatch starts after
                // the first log entry.
                Boolean __methodResult__ = this.__item1.TryHandle(input, out output);
                stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __methodResult__, stopwatch.ElapsedMilliseconds); ;
                return __methodResult__;
            }
            catch (Exception exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName__, exception);
                // The bare throw rethrows the same exception with its stack trace intact, after
                // only the warning is written.
                throw;
            }
        }
    }
}
