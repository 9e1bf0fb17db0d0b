/*
 * Wraps a handler for RepeatAlongAxisCommand so that each TryHandle call is logged around the
 * delegation. A debug entry records the input before the call, and another records the returned
 * flag and the time taken in milliseconds. Any exception is logged as a warning and rethrown
 * unchanged. The result object comes straight from the wrapped handler, including its ids and
 * error message.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Eldeza.Editor.Basic.Events.TraceAxis;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.Interceptors;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Common.Logging;

namespace Eldeza.Editor.Basic.Reactors.TraceAxis
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentRepeatAlongAxisCommandHandler : IConcurrentRepositoryCommandHandler<RepeatAlongAxisCommandResult, RepeatAlongAxisCommand>
    {
        private readonly IConcurrentRepositoryCommandHandler __item0;
        private readonly IConcurrentRepositoryCommandHandler<RepeatAlongAxisCommandResult, RepeatAlongAxisCommand> __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentRepeatAlongAxisCommandHandler(
            object __value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;
            __item0 = (IConcurrentRepositoryCommandHandler)__value;
            // Both casts run on the same object. A value that does not implement both interfaces
            // throws an InvalidCastException here.
            __item1 = (IConcurrentRepositoryCommandHandler<RepeatAlongAxisCommandResult, RepeatAlongAxisCommand>)__value;
        }

        public bool TryHandle(
            RepeatAlongAxisCommand input,
            [NotNullWhen(true)] out RepeatAlongAxisCommandResult? output)
        {
            // The logged name refers to the wrapped ConcurrentRepeatAlongAxisCommandHandler, so
            // log readers see the real handler rather than this proxy.
            const string methodName = "Eldeza.Editor.Basic.Reactors.TraceAxis.ConcurrentRepeatAlongAxisCommandHandler.TryHandle";

            var argumentsToLog = new StringBuilder();
            // The log line relies on the command's ToString to render it. A null input is rendered
            // as empty text.
            argumentsToLog.Append($"Eldeza.Editor.Basic.Events.TraceAxis.RepeatAlongAxisCommand input = {input} ");

            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsToLog.ToString());
            var stopWatch = Stopwatch.StartNew();

            try
            {
                var result = __item1.TryHandle(input, out output);

                // The elapsed time covers only the wrapped TryHandle, measured from StartNew. A
                // throwing call skips this stop and the return log.
                stopWatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName,
                    result,
                    stopWatch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // A bare throw keeps the original stack trace, so callers cannot tell the wrapper
                // was involved.
                throw;
            }
        }
    }
}
