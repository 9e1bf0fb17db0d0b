/*
 * Wraps a validator so that each CanExecute call is logged. The arguments are logged at Debug
 * level before the call, and the result and elapsed milliseconds after it. Any exception is logged
 * at Warning level and then rethrown unchanged. The wrapped object arrives untyped and is cast to
 * two validator interfaces in the constructor, and calls are forwarded through the second one.
 */
using Eldeza.CadCommands;
using Eldeza.Interceptors;
using Prisarix;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadCommands.ExecutionValidator
{
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator
        : IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator
    {
        private readonly IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator __item0;
        private readonly IConcurrentProjectDocumentCommandExecutionValidator __item1;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator(
            object __value,
            ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

            _logger = logger;

            __item0 = (IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator)__value;
            // Both casts run here, so an object lacking either interface fails at construction
            // with InvalidCastException rather than at the first call.
            __item1 = (IConcurrentProjectDocumentCommandExecutionValidator)__value;
        }

        public bool CanExecute(
            ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
            out string errorString)
        {
            const string methodName = "Eldeza.CadCommands.ExecutionValidator.ConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator.CanExecute";

            var argsStringBuilder = new StringBuilder();
            // The record struct's generated ToString lists its ProductDataEntry member, and that
            // text is what appears in the log.
            argsStringBuilder.Append($"Eldeza.CadCommands.ProjectDocumentCommandCanExecuteParameters canExecuteParameters = {canExecuteParameters} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argsStringBuilder.ToString());

            // Started after the entry log, so the elapsed time covers only the forwarded call.
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var res = __item1.CanExecute(canExecuteParameters, out errorString);

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, res, stopwatch.ElapsedMilliseconds);

                return res;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                // A bare throw keeps the original stack trace, and no elapsed time is logged on
                // this path.
                throw;
            }
        }
    }
}
