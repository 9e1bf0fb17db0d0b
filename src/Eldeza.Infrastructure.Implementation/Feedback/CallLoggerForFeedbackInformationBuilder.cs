/*
 * Wraps another IFeedbackInformationBuilder and logs each BuildInformation call around it. It
 * writes a debug entry with both arguments, then either a debug exit with the returned
 * FeedbackInformation and the elapsed milliseconds, or a warning with the exception, which is then
 * rethrown. The result and any exception pass through untouched, so callers see the same behaviour
 * as from the wrapped builder.
 */
using System.Diagnostics;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;

namespace Eldeza.Infrastructure.Implementation.Feedback
{
    /// <inheritdoc />
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForFeedbackInformationBuilder : IFeedbackInformationBuilder
    {
        internal CallLoggerForFeedbackInformationBuilder(IFeedbackInformationBuilder __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = __value;
        }

        public Eldeza.Infrastructure.Implementation.Feedback.FeedbackInformation BuildInformation(System.String email, System.String feedback)
        {
            // The logged name is that of the wrapped FeedbackInformationBuilder rather than this
            // proxy, so log entries read as calls to the real builder.
            const string methodName = @"Eldeza.Infrastructure.Implementation.Feedback.FeedbackInformationBuilder.BuildInformation";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"string email = {email} ");
            __arguments.Append($"string feedback = {feedback} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            // Started after the entry log and stopped before the exit log, so the reported time
            // covers only the wrapped call.
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.BuildInformation(email, feedback);
                __stopwatch.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
        }


        private readonly Eldeza.Infrastructure.Implementation.Feedback.IFeedbackInformationBuilder __item0;
        private readonly ILogger _logger;
    }
}
